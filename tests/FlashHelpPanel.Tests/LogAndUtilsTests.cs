/*
 * Checks three helpers directly: Logger's queued writes to a log file, ComboBoxUtils' bounded
 * history of terms, and NodeUtils' mapping from a path to a resource type index. Files are made in
 * the TestFiles folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using com.prirofen.mesh.log;
using com.prirofen.mesh.utils;
using Xunit;

namespace com.prirofen.mesh.flash.help.tests
{
	public class LogAndUtilsTests : TestFiles
	{
		[Fact]
		public void LogWritesItsQueueAsOneBlockAfterTheEarlierOnes()
		{
			string path = Path.Combine(this.Folder, "error.log");
			Logger log = new Logger(path);
			// A new log whose file has not been written yet reads as an empty string.
			Assert.Equal("", log.GetLogContents());

			log.AddMessage("first");
			// A null message adds no line of its own: the block holds first and second only.
			log.AddMessage(null);
			log.AddMessage("second");
			log.WriteQueue();
			log.AddMessage("third");
			log.WriteQueue();

			// Each WriteQueue call ends its block with this dashed line, so two calls split into
			// three pieces, the last empty. Only the text after " : " on a block's first line is
			// compared, so its prefix may vary.
			string dashes = "------------------------------------------------\r\n";
			string[] blocks = log.GetLogContents().Split(new string[] { dashes }, StringSplitOptions.None);
			Assert.Equal(3, blocks.Length);
			Assert.EndsWith(" : first\r\nsecond\r\n", blocks[0]);
			Assert.EndsWith(" : third\r\n", blocks[1]);
			Assert.Equal("", blocks[2]);

			log.Clear();
			Assert.False(File.Exists(path));
			Assert.Equal("", log.GetLogContents());
		}

		[Fact]
		public void ComboHistoryMovesARepeatToTheTopAndDropsTheOldest()
		{
			ComboBox combo = new ComboBox();
			foreach (string term in new string[] { "a", "b", "c", "a", "d" })
			{
				// With a limit of 3, the terms give a, then b a, then c b a, then a c b as the
				// repeat moves up, then d a c as the oldest, b, drops.
				ComboBoxUtils.AddStringToCombo(combo, term, 3);
			}

			object[] items = new object[combo.Items.Count];
			combo.Items.CopyTo(items, 0);
			Assert.Equal(new object[] { "d", "a", "c" }, items);
			Assert.Equal(2, ComboBoxUtils.ContainsString(combo, "c"));
			Assert.Equal(-1, ComboBoxUtils.ContainsString(combo, "b"));
			// A limit of 0 is refused with an Exception.
			Assert.Throws<Exception>(() => ComboBoxUtils.AddStringToCombo(combo, "e", 0));
		}

		[Fact]
		public void ResourceTypeFollowsTheFileAndItsExtension()
		{
			// A null path gives -1. A folder and a missing file get their own types, and the
			// extension check ignores case, as logo.PNG shows.
			Assert.Equal(-1, NodeUtils.getResourceTypeIndex(null));
			Assert.Equal(NodeUtils.TYPE_FOLDER, NodeUtils.getResourceTypeIndex(this.Folder));
			Assert.Equal(NodeUtils.TYPE_BROKEN_LINK, NodeUtils.getResourceTypeIndex(Path.Combine(this.Folder, "missing.png")));
			Assert.Equal(NodeUtils.TYPE_PNG_IMAGE, NodeUtils.getResourceTypeIndex(this.Write("logo.PNG", "")));
			Assert.Equal(NodeUtils.TYPE_HTML, NodeUtils.getResourceTypeIndex(this.Write("empty.html", "")));
			// empty.html and page.htm differ both in extension and in being empty, and get
			// different HTML types.
			Assert.Equal(NodeUtils.TYPE_HTML_FILE, NodeUtils.getResourceTypeIndex(this.Write("page.htm", "<p/>")));
			// An existing file with an unknown extension counts as a broken link, the same as a
			// missing file.
			Assert.Equal(NodeUtils.TYPE_BROKEN_LINK, NodeUtils.getResourceTypeIndex(this.Write("data.bin", "x")));
		}
	}
}
