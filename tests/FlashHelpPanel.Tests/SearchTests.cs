/*
 * Checks searching: FlashSearchIndex with its case, regex and ECMAScript options,
 * FlashSearchIndexCollection over several books, and search plugins that turn a term into a URL.
 * Most tests search the shared book's index and compare the titles of the hit nodes.
 */
using System;
using System.Collections;
using System.IO;
using com.prirofen.mesh.flash.help.search;
using Xunit;

namespace com.prirofen.mesh.flash.help.tests
{
	public class SearchTests : TestFiles
	{
		private FlashSearchIndex index()
		{
			return new FlashSearchIndex(Path.Combine(this.Book(), "help_search_index.xml"), true);
		}

		[Fact]
		public void CollectionSearchReturnsTheHitsOfEachIndexThatHasAny()
		{
			FlashSearchIndexCollection indexes = new FlashSearchIndexCollection();
			FlashSearchIndex reference = this.index();
			indexes.Add("AS Reference", reference);
			indexes.Add("Other", new FlashSearchIndex(this.Write("other/help_search_index.xml",
				@"<index><book title=""Other""><entry title=""Loops"" href=""loops.html"" text=""for and while""/></book></index>")));

			// Other has no hit for array, so only AS Reference appears; a book without hits gives
			// no root at all.
			ArrayList results = indexes.Search("array");

			FlashTOCTreeNode root = (FlashTOCTreeNode)Assert.Single(results);
			Assert.Equal("AS Reference", root.Text);
			Assert.Equal(new[] { "Array class", "Array.push()" }, HelpBookTests.Texts(root.Nodes));
			Assert.Equal("array.html", ((FlashTOCTreeNode)root.Nodes[0]).HelpFileName);
			Assert.Empty(indexes.Search("nothing matches this"));
			// Contains goes by the instance: a second index of the same file is not found.
			Assert.True(indexes.Contains(reference));
			Assert.False(indexes.Contains(this.index()));
		}

		[Fact]
		public void MatchCaseKeepsOnlyHitsInTheSameCase()
		{
			// With match case on, only Array class is left of the two hits that array gives.
			Assert.Equal(new[] { "Array class" }, HelpBookTests.Texts(this.index().Search("Array", true, false).Nodes));
		}

		[Fact]
		public void PlainTermMatchesRegexCharactersLiterally()
		{
			FlashSearchIndex index = this.index();

			// With regex off, (a+b) is found as written in String class; as a regex it needs one
			// or more a followed by b, which no entry has.
			Assert.Equal(new[] { "String class" }, HelpBookTests.Texts(index.Search("(a+b)", false, false).Nodes));
			Assert.Empty(index.Search("(a+b)", false, true).Nodes);
			// With regex on, ^the matches entries whose text starts with the, in either case.
			Assert.Equal(new[] { "Array class", "String class" }, HelpBookTests.Texts(index.Search("^the", false, true).Nodes));
		}

		[Fact]
		public void EcmaScriptRegexLimitsWordCharactersToAscii()
		{
			FlashSearchIndex index = this.index();

			// The fourth argument turns on ECMAScript behaviour, where \w matches only ASCII
			// letters, digits and underscore, so caf followed by a non-ASCII letter is no longer
			// found.
			Assert.Equal(new[] { "String class" }, HelpBookTests.Texts(index.Search("caf\\w", false, true, false).Nodes));
			Assert.Empty(index.Search("caf\\w", false, true, true).Nodes);
		}

		[Fact]
		public void PluginBuildsItsUrlWithTheUserFieldLast()
		{
			// The term's input sits between two fixed inputs in the file.
			string file = this.Write("search/example.xml", @"<search name=""Example"" action=""WWW.Search.example/Find"" method=""get"">
	<input name=""site"" value=""help""/>
	<input name=""q"" user=""true""/>
	<input name=""lang"" value=""en""/>
</search>");

			SearchPlugin plugin = new SearchPluginParser(file).Parse();
			string url = plugin.GetUri("array").ToString();

			Assert.Equal("Example", plugin.Name);
			// Uri lowercases the scheme and host but keeps the path's case, and http is put in
			// front of an action without a scheme.
			Assert.StartsWith("http://www.search.example/Find?", url);
			Assert.Contains("site=help&", url);
			Assert.Contains("lang=en&", url);
			// The user's input comes last, whatever its place in the file.
			Assert.EndsWith("&q=array", url);
			// The search text is one value, however it is written.
			Assert.EndsWith("&q=a b%26c%23d", plugin.GetUri("a b&c#d").ToString());
			// An action with a scheme keeps it.
			plugin.Action = "https://www.search.example/find";
			Assert.StartsWith("https://www.search.example/find?", plugin.GetUri("array").ToString());
		}

		[Fact]
		public void PluginFileWithoutSearchElementIsRefused()
		{
			string file = this.Write("search/broken.xml", "<plugin name=\"Example\"/>");

			// The constructor called with true throws at once, before any Parse call.
			Exception e = Assert.Throws<Exception>(() => new SearchPluginParser(file, true));
			Assert.Contains("Search Plugin format not recognized.", e.Message);
		}
	}
}
