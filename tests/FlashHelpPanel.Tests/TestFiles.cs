using System;
using System.IO;

// The window tests share Application.StartupPath, where the program keeps its files.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace com.prirofen.mesh.flash.help.tests
{
	/// <summary>
	/// A temporary folder, with the small help book that the tests read.
	/// </summary>
	public class TestFiles : IDisposable
	{
		public const string Toc = @"<?xml version=""1.0"" encoding=""utf-8""?>
<toc title=""ActionScript Reference"">
	<book1 name=""ActionScript Dictionary"" href=""dict.html""/>
	<page2 name=""Array class"" href=""array.html""/>
	<page3 name=""Array.push()"" href=""push.html""/>
	<page2 name=""String class"" href=""string.html""/>
	<book1 name=""Components""/>
	<page2 name=""Button"" href=""button.html""/>
</toc>";

		public const string Index = @"<?xml version=""1.0"" encoding=""utf-8""?>
<index><book title=""AS Reference"">
	<entry title=""Array class"" href=""array.html"" text=""The Array class lets you access and manipulate arrays.""/>
	<entry title=""Array.push()"" href=""push.html"" text=""Adds elements to the end of an array.""/>
	<entry title=""String class"" href=""string.html"" text=""The String class wraps the (a+b) string primitive of a café.""/>
</book></index>";

		public readonly string Folder = Path.Combine(Path.GetTempPath(), "fhp" + Guid.NewGuid().ToString("N"));

		public TestFiles()
		{
			Directory.CreateDirectory(this.Folder);
		}

		public string Write(string name, string text)
		{
			string path = Path.Combine(this.Folder, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// Writes the book "actionscript" with its table of contents, search index and pages, and
		/// returns the book's folder.
		/// </summary>
		public string Book()
		{
			this.Write("actionscript/help_toc.xml", Toc);
			this.Write("actionscript/help_search_index.xml", Index);
			this.Write("actionscript/array.html", "<html><body><h1>Array class</h1><p>An array holds values.</p></body></html>");
			return Path.Combine(this.Folder, "actionscript");
		}

		public virtual void Dispose()
		{
			Directory.Delete(this.Folder, true);
		}
	}
}
