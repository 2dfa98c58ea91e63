/*
 * Checks the three parsers that turn help files into trees of FlashTOCTreeNode: the Flash table of
 * contents, the WebWorks table of contents and the search index. Each test parses either the
 * shared book from TestFiles or a file it writes, then compares labels, page names and folder
 * fields. Texts flattens one level of nodes into their labels, so a whole level is compared in one
 * assertion.
 */
using System.IO;
using System.Windows.Forms;
using com.prirofen.mesh.flash.help.search;
using Xunit;

namespace com.prirofen.mesh.flash.help.tests
{
	public class HelpBookTests : TestFiles
	{
		[Fact]
		public void TocParserNestsEntriesByTheDepthInTheirNames()
		{
			string book = this.Book();
			FlashTOCTreeNode root = new FlashHelpTOCParser(Path.Combine(book, "help_toc.xml")).parse();

			Assert.Equal("ActionScript Reference", root.Text);
			Assert.Equal("actionscript", root.HelpDirName);
			Assert.True(root.HasSearchIndex);
			// The first level-1 entry holds the classes at level 2, and each class holds its
			// methods one level deeper, so push is two steps below the dictionary.
			FlashTOCTreeNode dictionary = (FlashTOCTreeNode)root.Nodes[0];
			Assert.Equal(new[] { "Array class", "String class" }, Texts(dictionary.Nodes));
			FlashTOCTreeNode push = (FlashTOCTreeNode)dictionary.Nodes[0].Nodes[0];
			Assert.Equal("Array.push()", push.Text);
			Assert.Equal("push.html", push.HelpFileName);
			// HelpDirPath is the folder of the TOC file, the book folder itself.
			Assert.Equal(book, push.HelpDirPath);
			// A new level-1 entry starts a new branch, and its level-2 entries go under it.
			Assert.Equal(new[] { "Button" }, Texts(root.Nodes[1].Nodes));
			// This level-1 entry has no page, so its HelpFileName stays null rather than empty.
			Assert.Null(((FlashTOCTreeNode)root.Nodes[1]).HelpFileName);
		}

		[Fact]
		public void TocParserMarksABookWithoutSearchIndex()
		{
			// The file goes into a howto folder, and nothing else is written beside it, so the
			// book has no search index.
			string toc = this.Write("howto/help_toc.xml", Toc);

			Assert.False(new FlashHelpTOCParser(toc).parse().HasSearchIndex);
		}

		[Fact]
		public void WebWorksTocGivesNestedEntriesUnderAFixedRoot()
		{
			// t is an entry's label and l its page; the second entry has no t and the third has no
			// l.
			string toc = this.Write("flex/toc.xml", @"<?xml version=""1.0""?>
<WebWorksHelpTOC>
	<e t=""Overview"" l=""overview.html""><e t=""Getting started"" l=""start.html""/></e>
	<e l=""untitled.html""/>
	<e t=""No page""/>
</WebWorksHelpTOC>");

			FlashTOCTreeNode root = new HtmlHelpFileParser(toc).Parse();

			// The root's label Flex comes from the parser, not from the file.
			Assert.Equal("Flex", root.Text);
			// A missing t gives an empty label rather than a skipped node, so later entries keep
			// their places: No page is still at index 2.
			Assert.Equal(new[] { "Overview", "", "No page" }, Texts(root.Nodes));
			FlashTOCTreeNode start = (FlashTOCTreeNode)root.Nodes[0].Nodes[0];
			Assert.Equal("start.html", start.HelpFileName);
			Assert.Equal(Path.GetDirectoryName(toc), start.HelpDirPath);
			// HelpDirName is the name of the folder holding toc.xml.
			Assert.Equal("flex", start.HelpDirName);
			Assert.Null(((FlashTOCTreeNode)root.Nodes[2]).HelpFileName);
		}

		[Fact]
		public void SearchIndexParsesIntoATreeOfItsEntries()
		{
			// The second entry has a child, to show how nesting in the index becomes a branch.
			string index = this.Write("docs/help_search_index.xml", @"<index><book title=""AS Reference"">
	<entry title=""Array class"" href=""array.html"" text=""""/>
	<entry title=""Group"" href=""group.html"" text=""""><entry title=""Array.push()"" href=""push.html"" text=""""/></entry>
</book></index>");

			FlashTOCTreeNode root = new FlashSearchIndex(index).Parse();

			Assert.Equal("AS Reference", root.Text);
			FlashTOCTreeNode array = (FlashTOCTreeNode)root.Nodes[0];
			Assert.Equal("Array class", array.Text);
			Assert.Equal("array.html", array.HelpFileName);
			// HelpDirName is the bare folder name docs, while HelpDirPath is that folder's full
			// path.
			Assert.Equal("docs", array.HelpDirName);
			Assert.Equal(Path.GetDirectoryName(index), array.HelpDirPath);
			// An entry with children becomes a branch labelled with the book's title.
			Assert.Equal("AS Reference", root.Nodes[1].Text);
			Assert.Equal("push.html", ((FlashTOCTreeNode)root.Nodes[1].Nodes[0]).HelpFileName);
		}

		/// <summary>
		/// Reads the Text of each node of one level in order, without descending; an empty
		/// collection gives an empty array.
		/// </summary>
		internal static string[] Texts(TreeNodeCollection nodes)
		{
			string[] texts = new string[nodes.Count];
			for (int i = 0; i < texts.Length; i++)
			{
				texts[i] = nodes[i].Text;
			}
			return texts;
		}
	}
}
