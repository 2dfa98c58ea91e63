/*
 * Drives the whole FlashHelpPanel window as a user would, reaching its private menu items,
 * controls and settings by reflection, and checks its trees, browser tabs, log and saved config.
 * The constructor deletes the config, logs and search folders and the args file under
 * Application.StartupPath, writes a config whose flashHelpDirectory is the test folder, and hooks
 * Application.Idle so that any message box is closed and recorded. start builds and shows a panel
 * and keeps it, so Dispose can close every panel still open and then fail the test if a message
 * box appeared. A modal dialog blocks its menu click until it closes, so whenShown acts on it from
 * an Idle handler once it is open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TD.SandBar;
using Xunit;

namespace com.prirofen.mesh.flash.help.tests
{
	/// <summary>
	/// FlashHelpPanel made as Main makes it, with its files in Application.StartupPath and its help
	/// directory holding the test book, a broken book and a folder without a book.
	/// </summary>
	public class MainWindowTests : TestFiles
	{
		/// <summary>
		/// The window reads and writes its files under this folder, so the tests set it up and
		/// clean it here.
		/// </summary>
		private readonly string home = Application.StartupPath;
		private readonly string book;
		/// <summary>
		/// Every panel started and not yet closed, so Dispose can close those a test leaves open.
		/// </summary>
		private readonly List<FlashHelpPanel> panels = new List<FlashHelpPanel>();
		/// <summary>
		/// Titles of boxes closed by closeMessageBoxes; a test that expects a box clears the list
		/// after checking it.
		/// </summary>
		private readonly List<string> messageBoxes = new List<string>();
		// Mono raises Application.Idle on every thread with a message loop, the splash's too.
		private readonly System.Threading.Thread testThread = System.Threading.Thread.CurrentThread;
		/// <summary>
		/// Configs written with this version are accepted; another version falls back to the
		/// defaults.
		/// </summary>
		private readonly string version = ((AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(
			typeof(FlashHelpPanel).Assembly, typeof(AssemblyInformationalVersionAttribute))).InformationalVersion;

		public MainWindowTests()
		{
			// Folders left by an earlier test would change what the panel loads, so each test
			// starts without them.
			foreach (string folder in new string[] { "config", "logs", "search" })
			{
				if (Directory.Exists(Path.Combine(this.home, folder)))
				{
					Directory.Delete(Path.Combine(this.home, folder), true);
				}
			}
			// File.Delete does not throw when the file is missing, so this also runs on a clean
			// start.
			File.Delete(Path.Combine(this.home, "args"));
			this.book = this.Book();
			// An unfinished XML file makes a book that fails to parse, and notes is a folder with
			// no help_toc.xml; both get logged.
			this.Write("broken/help_toc.xml", "<toc title=");
			Directory.CreateDirectory(Path.Combine(this.Folder, "notes"));
			this.settings(this.version, "");
			// Hooked before any panel is made, so a box shown while starting is closed too.
			Application.Idle += this.closeMessageBoxes;
		}

		/// <summary>
		/// A message box would wait for a click that never comes: it is closed, and the test fails.
		/// </summary>
		private void closeMessageBoxes(object sender, EventArgs e)
		{
			if (System.Threading.Thread.CurrentThread != this.testThread)
			{
				return;
			}
			// Only one box is closed per Idle, and breaking right after Close keeps the loop from
			// going on over OpenForms once one of its forms has closed; the next Idle closes any
			// other.
			foreach (Form form in Application.OpenForms)
			{
				if (form.GetType().Name == "MessageBoxForm")
				{
					this.messageBoxes.Add(form.Text);
					form.Close();
					break;
				}
			}
		}

		/// <summary>
		/// Writes config/app.config with the given version, extra root attributes and child
		/// elements; the book folder is always the test folder, and the howto and user books are
		/// turned off.
		/// </summary>
		private void settings(string version, string attributes, string children = "")
		{
			Directory.CreateDirectory(Path.Combine(this.home, "config"));
			File.WriteAllText(Path.Combine(this.home, "config/app.config"), "<ApplicationSettings version=\"" + version
				+ "\" flashHelpDirectory=\"" + this.Folder + "\" showFlashHowtoBooks=\"false\" showUserFlashHelpBooks=\"false\" "
				+ attributes + ">" + children + "</ApplicationSettings>");
		}

		private FlashHelpPanel start(params string[] args)
		{
			// The arguments are passed as a command line would pass them.
			FlashHelpPanel panel = new FlashHelpPanel(args);
			this.panels.Add(panel);
			panel.Show();
			return panel;
		}

		/// <summary>
		/// Closes the window as File > Exit does under Mono, which closes and then disposes it; its
		/// args watcher stops, as with the process.
		/// </summary>
		private void close(FlashHelpPanel panel)
		{
			// fw is the panel's FileSystemWatcher on the args file; it is stopped before the
			// window closes.
			field<FileSystemWatcher>(panel, "fw").EnableRaisingEvents = false;
			panel.Close();
			panel.Dispose();
			this.panels.Remove(panel);
		}

		public override void Dispose()
		{
			// Each test instance hooks its own handler, so this one is removed before the next
			// test starts.
			Application.Idle -= this.closeMessageBoxes;
			foreach (FlashHelpPanel panel in this.panels.ToArray())
			{
				this.close(panel);
			}
			base.Dispose();
			// Checked last, so every panel is closed even when this assertion fails.
			Assert.Empty(this.messageBoxes);
		}

		private static T field<T>(object owner, string name)
		{
			// GetField gives null for a wrong name, which then fails here with a
			// NullReferenceException.
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		private static void activate(FlashHelpPanel panel, string menu)
		{
			// PerformClick runs the item's handlers as a click would.
			field<MenuButtonItem>(panel, menu).PerformClick();
		}

		/// <summary>
		/// Raises a control's event as the user's mouse or keyboard does, through its On method.
		/// </summary>
		private static void raise(Control control, string onEvent, EventArgs e)
		{
			// Invoking the MethodInfo of a virtual method dispatches to the control's own
			// override, so a derived control handles the event as it would from the user.
			typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
		}

		private static void click(TreeNode node, MouseButtons button)
		{
			// The point is 2 pixels inside the node's left edge at half its height, so it lands on
			// the node's bounds.
			raise(node.TreeView, "OnMouseUp", new MouseEventArgs(button, 1, node.Bounds.X + 2, node.Bounds.Y + node.Bounds.Height / 2, 0));
		}

		private static TreeNode node(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				// Depth first: a node is checked before its children and they before its next
				// sibling, so the first match in display order wins.
				TreeNode found = node.Text == text ? node : MainWindowTests.node(node.Nodes, text);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static ResourceMenuItem menuItem(ToolStripItemCollection items, string text)
		{
			// Looks at one level of items only; null means no item has that text.
			foreach (ToolStripItem item in items)
			{
				if (item.Text == text)
				{
					return (ResourceMenuItem)item;
				}
			}
			return null;
		}

		private static void select(FlashHelpPanel panel, string text)
		{
			TreeView tree = field<TreeView>(panel, "helpTree");
			// A text that is not found sets the selection to null.
			tree.SelectedNode = node(tree.Nodes, text);
		}

		private static AxSHDocVw.AxWebBrowser browser(FlashHelpPanel panel)
		{
			// The selected tab's first control is taken as its browser.
			return (AxSHDocVw.AxWebBrowser)field<TabControl>(panel, "browserTabControl").SelectedTab.Controls[0];
		}

		private static string[] results(FlashHelpPanel panel)
		{
			TreeView tree = field<TreeView>(panel, "searchResultsTree");
			// Results hang under a first root node; with no root yet there are none.
			return tree.Nodes.Count == 0 ? new string[0] : HelpBookTests.Texts(tree.Nodes[0].Nodes);
		}

		private static void pumpUntil(Func<bool> done)
		{
			// Pumps events for up to 10 seconds, in 20 ms steps, for work the window finishes
			// later, then fails if done is still false.
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(done());
		}

		private static string indexSearch(FlashHelpPanel panel, string term)
		{
			// The search tab is brought up first, as a user would before typing.
			field<TabControl>(panel, "mainTabControl").SelectedTab = field<TabPage>(panel, "searchTabPage");
			field<ComboBox>(panel, "searchInputCombo").Text = term;
			field<Button>(panel, "searchIndexButton").PerformClick();
			// The label is read straight after the click, so the search must have run within the
			// click.
			return field<Label>(panel, "resultsLabel").Text;
		}

		[Fact]
		public void CopiesTheSelectedNodesNameAndPath()
		{
			FlashHelpPanel panel = this.start();

			select(panel, "Array class");
			activate(panel, "copyNodeNameMenu");
			Assert.Equal("Array class", Clipboard.GetText());
			activate(panel, "copyNodePathMenu");
			// The copied path is the node's folder joined with its page file.
			Assert.Equal(Path.Combine(this.book, "array.html"), Clipboard.GetText());
			// A node without a page gives its folder.
			select(panel, "Components");
			activate(panel, "copyNodePathMenu");
			Assert.Equal(this.book, Clipboard.GetText());
		}

		[Fact]
		public void BrowsesTheTreeFromTheViewAndTreeMenus()
		{
			// toggleNodeOnSelect lets a click on a book without a page open and close it, as the
			// end of the test checks.
			this.settings(this.version, "toggleNodeOnSelect=\"true\"");
			FlashHelpPanel panel = this.start();
			TreeView tree = field<TreeView>(panel, "helpTree");
			activate(panel, "openAllNodesMenu");
			Assert.True(node(tree.Nodes, "Array class").IsExpanded);
			activate(panel, "closeAllNodesMenu");
			Assert.False(tree.Nodes[0].IsExpanded);

			select(panel, "ActionScript Reference");
			TreeNode book = tree.SelectedNode;
			TreeNode dictionary = node(book.Nodes, "ActionScript Dictionary");
			activate(panel, "viewOpenNodeMenuItem");
			Assert.True(book.IsExpanded);
			// Opening a node expands that node alone, not its children.
			Assert.False(dictionary.IsExpanded);
			activate(panel, "viewCloseNodeMenuItem");
			Assert.False(book.IsExpanded);

			activate(panel, "viewOpenAllNodesHereMenuItem");
			Assert.True(node(book.Nodes, "Array class").IsExpanded);
			activate(panel, "viewCloseAllNodesHereMenuItem");
			// Closing all here also collapses every child, so reopening the book below still shows
			// the dictionary closed.
			Assert.False(book.IsExpanded);
			activate(panel, "viewOpenNodeMenuItem");
			Assert.False(dictionary.IsExpanded);

			// The tree's menu acts on the selected node alone.
			activate(panel, "openAllNodesContext");
			activate(panel, "closeAllNodesContext");
			// The book's parent stays expanded: open all and close all acted on the book alone.
			Assert.True(book.Parent.IsExpanded);
			Assert.False(book.IsExpanded);
			activate(panel, "openNodeContext");
			Assert.False(dictionary.IsExpanded);

			// A click on a book without a page opens it, and the next closes it.
			TreeNode components = node(book.Nodes, "Components");
			click(components, MouseButtons.Left);
			Assert.True(components.IsExpanded);
			click(components, MouseButtons.Left);
			Assert.False(components.IsExpanded);
		}

		[Fact]
		public void FindsANodeUnderTheSelectedOneAndThenTheNext()
		{
			FlashHelpPanel panel = this.start();
			TreeView tree = field<TreeView>(panel, "helpTree");
			// At start the root, Flash Help, is selected, so the find covers the whole tree.
			Assert.Equal("Flash Help", tree.SelectedNode.Text);

			activate(panel, "findNodeMenu");
			FindPanel find = field<FindPanel>(panel, "findPanel");
			// The term in capitals still finds Array class, so the match ignores case.
			field<TextBox>(find, "termField").Text = "ARRAY";
			field<Button>(find, "findButton").PerformClick();
			Assert.Equal("Array class", tree.SelectedNode.Text);

			activate(panel, "findNextNodeMenu");
			// Find next goes on from the current match to the next one in tree order.
			Assert.Equal("Array.push()", tree.SelectedNode.Text);
		}

		[Fact]
		public void SearchesTheIndexFromTheSearchTab()
		{
			FlashHelpPanel panel = this.start();

			// The label counts the hits, which are grouped under a root named by the index's book
			// title.
			Assert.Equal("Found: 2", indexSearch(panel, "array"));
			Assert.Equal(new[] { "Array class", "Array.push()" }, results(panel));
			Assert.Equal("AS Reference", field<TreeView>(panel, "searchResultsTree").Nodes[0].Text);

			// The next search replaces the results and opens none of the old ones.
			string page = browser(panel).LocationURL;
			Assert.Equal("Found: 1", indexSearch(panel, "string"));
			Assert.Equal(page, browser(panel).LocationURL);
		}

		[Fact]
		public void SearchesTheIndexForANodeFromTheTreesMenu()
		{
			FlashHelpPanel panel = this.start();

			select(panel, "String class");
			// The menu item takes the selected node's text as the term and brings up the search
			// tab.
			activate(panel, "searchHelpContext");

			Assert.Same(field<TabPage>(panel, "searchTabPage"), field<TabControl>(panel, "mainTabControl").SelectedTab);
			Assert.Equal(new[] { "String class" }, results(panel));
		}

		[Fact]
		public void OpensAResultWithTheTermHighlighted()
		{
			FlashHelpPanel panel = this.start();
			// The page is rewritten after start so that the letter a appears in a tag name, an
			// attribute, an entity and the text.
			File.WriteAllText(Path.Combine(this.book, "array.html"), "<html><body><a href=\"array.html\">Array &amp; push</a></body></html>");
			indexSearch(panel, "a");

			TreeView tree = field<TreeView>(panel, "searchResultsTree");
			// Selecting a result opens its page at once, but the highlighting comes later, so it
			// is waited for.
			tree.SelectedNode = tree.Nodes[0].Nodes[0];

			Assert.Equal(Path.Combine(this.book, "array.html"), browser(panel).LocationURL);
			mshtml.IHTMLDocument2 document = (mshtml.IHTMLDocument2)browser(panel).Document;
			pumpUntil(() => document.body.innerHTML.Contains("<span"));
			// Only the text is marked: not a tag's name or attributes, nor an entity.
			string mark = "<span  style=\"background-color: #ebff40\">";
			// Each a in the text gets its own span and keeps its case: A in Array and the a before
			// y.
			Assert.Equal("<html><body><a href=\"array.html\">" + mark + "A</span>rr" + mark + "a</span>y &amp; push</a></body></html>", document.body.innerHTML);
		}

		[Fact]
		public void OpensAPageInANewTabAndClosesIt()
		{
			FlashHelpPanel panel = this.start();
			TabControl tabs = field<TabControl>(panel, "browserTabControl");
			MenuButtonItem closeTab = field<MenuButtonItem>(panel, "closeTabMenu");
			// With only the start tab open, Close Tab is disabled, so the first tab cannot be
			// closed.
			Assert.False(closeTab.Enabled);

			select(panel, "Array class");
			activate(panel, "openInNewTabMenu");

			Assert.Equal(2, tabs.TabPages.Count);
			// The new tab takes the node's text as its title.
			Assert.Equal("Array class", tabs.SelectedTab.Text);
			Assert.Equal(Path.Combine(this.book, "array.html"), browser(panel).LocationURL);
			Assert.True(closeTab.Enabled);
			closeTab.PerformClick();
			Assert.Equal(1, tabs.TabPages.Count);
			Assert.False(closeTab.Enabled);

			// The tab menu closes the tab right-clicked near its left edge.
			activate(panel, "openInNewTabMenu");
			Rectangle second = tabs.GetTabRect(1);
			// The right button press picks the tab under the point, and the menu item then acts on
			// that tab.
			raise(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, second.Left + 2, second.Top + second.Height / 2, 0));
			activate(panel, "closeBrowserTabContext");
			Assert.Equal(1, tabs.TabPages.Count);
			// Latest News is the first tab's title.
			Assert.Equal("Latest News", tabs.SelectedTab.Text);
			// Beside the tabs no tab is hit, and Open in Browser does nothing.
			raise(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, tabs.GetTabRect(0).Right + 20, second.Top + second.Height / 2, 0));
			// There is nothing to assert: the call must neither throw nor show a box, which
			// Dispose checks.
			activate(panel, "openInBrowserBrowserContext");
		}

		[Fact]
		public void WalksATabsHistory()
		{
			FlashHelpPanel panel = this.start();
			TreeView tree = field<TreeView>(panel, "helpTree");
			// click needs the bounds of a shown node, so every node is expanded first.
			tree.ExpandAll();
			string array = Path.Combine(this.book, "array.html");
			click(node(tree.Nodes, "Array class"), MouseButtons.Left);
			click(node(tree.Nodes, "String class"), MouseButtons.Left);
			Assert.Equal(Path.Combine(this.book, "string.html"), browser(panel).LocationURL);

			activate(panel, "browserBackMenu");
			Assert.Equal(array, browser(panel).LocationURL);
			activate(panel, "browserForwardMenu");
			Assert.Equal(Path.Combine(this.book, "string.html"), browser(panel).LocationURL);
			activate(panel, "browserBackMenu");
			File.WriteAllText(array, "<html><body>Changed</body></html>");
			// Back, forward and back again leave the tab on array.html, and reload reads the file
			// as changed on disk.
			activate(panel, "browserReloadMenu");
			Assert.Equal(array, browser(panel).LocationURL);
			Assert.Equal("<html><body>Changed</body></html>", ((mshtml.IHTMLDocument2)browser(panel).Document).body.innerHTML);
			activate(panel, "homePageMenu");
			// Home goes to the settings' StartURL in the same tab and adds none.
			Assert.Equal(field<ApplicationSettings>(panel, "settings").StartURL, browser(panel).LocationURL);
			Assert.Equal(1, field<TabControl>(panel, "browserTabControl").TabPages.Count);
		}

		[Fact]
		public void OpensANodeOfTheDictionaryInLiveDocs()
		{
			FlashHelpPanel panel = this.start();
			TreeView tree = field<TreeView>(panel, "helpTree");
			tree.ExpandAll();

			click(node(tree.Nodes, "Array class"), MouseButtons.Right);
			// A right click on a page node of the dictionary enables the LiveDocs item.
			Assert.True(field<MenuButtonItem>(panel, "livedocsContext").Enabled);
			activate(panel, "openLivedDocsCurrentContext");
			Assert.Equal("LD : Array class", field<TabControl>(panel, "browserTabControl").SelectedTab.Text);
			// The LiveDocs URL names the page with .htm, not .html, and the tab is titled LD :
			// plus the node text.
			Assert.EndsWith("&file=array.htm", browser(panel).LocationURL);

			click(node(tree.Nodes, "Button"), MouseButtons.Right);
			// Button lies in the book's second branch, outside the dictionary, and there the item
			// is disabled.
			Assert.False(field<MenuButtonItem>(panel, "livedocsContext").Enabled);
		}

		[Fact]
		public void OpensAPluginsSearchInANewTab()
		{
			Directory.CreateDirectory(Path.Combine(this.home, "search"));
			// A plugin file in search under the home folder is loaded at start; user marks the
			// input that takes the term.
			File.WriteAllText(Path.Combine(this.home, "search/example.xml"), @"<search name=""Example"" action=""www.search.example/find"" method=""get"">
	<input name=""q"" user=""true""/>
</search>");
			FlashHelpPanel panel = this.start();

			field<TabControl>(panel, "mainTabControl").SelectedTab = field<TabPage>(panel, "onlineSearchTab");
			field<ComboBox>(panel, "searchTermCombo").Text = "array";
			// With New Tab checked, the results open in their own tab, titled with the plugin's
			// name and Results.
			field<RadioButton>(panel, "newTabRadio").Checked = true;
			field<Button>(panel, "pluginSearchButton").PerformClick();

			Assert.Equal(2, field<TabControl>(panel, "browserTabControl").TabPages.Count);
			Assert.Equal("Example Results", field<TabControl>(panel, "browserTabControl").SelectedTab.Text);
			Assert.Equal("http://www.search.example/find?q=array", browser(panel).LocationURL);
		}

		[Fact]
		public void OpensAResourceFromTheGoMenu()
		{
			// A folder with one named item, and at top level an item with no name.
			File.WriteAllText(Path.Combine(this.home, "config/resources.xml"), "<resources><folder name=\"Docs\"><item name=\"Arrays\" url=\""
				+ Path.Combine(this.book, "array.html") + "\"/></folder><item/></resources>");
			FlashHelpPanel panel = this.start();

			ResourceMenuItem folder = menuItem(field<MenuBarItem>(panel, "goMenu").DropDownItems, "Docs");
			// Docs holds exactly one entry.
			Assert.Equal(1, folder.MenuItems.Count);
			ResourceMenuItem arrays = menuItem(folder.DropDownItems, "Arrays");
			arrays.PerformClick();

			Assert.Equal("Arrays", field<TabControl>(panel, "browserTabControl").SelectedTab.Text);
			Assert.Equal(Path.Combine(this.book, "array.html"), browser(panel).LocationURL);
			// The entry without a name is left out and logged.
			Assert.Contains("Error Parsing Resource node.", File.ReadAllText(Path.Combine(this.home, "logs/error.log")));
		}

		[Fact]
		public void LogsBrokenBooksAndShowsTheRest()
		{
			FlashHelpPanel panel = this.start();

			Assert.NotNull(node(field<TreeView>(panel, "helpTree").Nodes, "ActionScript Reference"));
			// The status bar's error panel shows an icon once errors are logged.
			Assert.NotNull(field<StatusBarPanel>(panel, "errorIconPanel").Icon);
			string log = File.ReadAllText(Path.Combine(this.home, "logs/error.log"));
			Assert.Contains("Error parsing help file.", log);
			// notes has no help_toc.xml.
			Assert.Contains("help_toc.xml file does not exist.", log);

			activate(panel, "errorLogMenu");
			// The log viewer shows the file's text unchanged.
			Assert.Equal(log, field<TextBox>(field<LogViewer>(panel, "logViewer"), "logText").Text);
		}

		[Fact]
		public void KeepsTheWindowOnTopForTheNextStart()
		{
			FlashHelpPanel panel = this.start();

			activate(panel, "alwayOnTopMenu");
			Assert.True(panel.TopMost);
			this.close(panel);
			// topMost is saved to the config when the window closes, so the file is read after
			// close.
			Assert.Contains("topMost=\"true\"", File.ReadAllText(Path.Combine(this.home, "config/app.config")));
		}

		[Fact]
		public void ShowsTheAboutBox()
		{
			FlashHelpPanel panel = this.start();
			string[] texts = null;

			// The About box is modal: its labels are read while it is open, and closing it lets
			// activate return.
			dialog<AboutPanel>(panel, "aboutMenu", delegate(Form form)
			{
				texts = new[] { field<Label>(form, "nameLabel").Text, field<Label>(form, "versionLabel").Text };
				form.Close();
			});

			Assert.Equal("Flash Resource Manager", texts[0]);
			// The version text starts with the assembly's informational version.
			Assert.StartsWith("Version " + this.version + ",", texts[1]);
		}

		[Fact]
		public void SavesPreferencesAndReadsThemAtTheNextStart()
		{
			// The config's HelpPaths lists a WebWorks toc, so the panel starts with a named help
			// path.
			this.settings(this.version, "", "<HelpPaths><HelpPath><Path>" + this.Write("flex/toc.xml",
				"<?xml version=\"1.0\"?><WebWorksHelpTOC><e t=\"Intro\" l=\"intro.html\"/></WebWorksHelpTOC>") + "</Path><Name>Flex Help</Name></HelpPath></HelpPaths>");
			FlashHelpPanel panel = this.start();

			// Cancel drops a help path's rename.
			dialog<PreferencesForm>(panel, "preferencesMenu", delegate(Form form)
			{
				TextBox name = field<TextBox>(form, "helpPathNameField");
				name.Text = "Flex Help2";
				// The rename is made through KeyUp as typing would, and Cancel must still drop it.
				raise(name, "OnKeyUp", new KeyEventArgs(Keys.D2));
				field<Button>(form, "cancelButton").PerformClick();
			});
			Assert.Equal("Flex Help", field<ApplicationSettings>(panel, "settings").HelpPaths[0].Name);

			// A file that is no XML at all gets the format warning.
			dialog<PreferencesForm>(panel, "preferencesMenu", delegate(Form form)
			{
				field<OpenFileDialog>(form, "openHelpFileDialog").FileName = this.Write("notes.txt", "no xml");
				// The file name is set before the dialog is shown, and the second hook presses
				// Open once the file dialog appears, so the file picked is notes.txt.
				whenShown(fileDialog => fileDialog.Text == "Open", fileDialog => ((Button)fileDialog.AcceptButton).PerformClick());
				raise(field<Button>(form, "addHelpButton"), "OnClick", EventArgs.Empty);
				field<Button>(form, "cancelButton").PerformClick();
			});
			// The warning box was closed and recorded by closeMessageBoxes; clearing the list
			// keeps Dispose from failing on it.
			Assert.Equal(new[] { "Invalid Help XML Format" }, this.messageBoxes);
			this.messageBoxes.Clear();

			dialog<PreferencesForm>(panel, "preferencesMenu", delegate(Form form)
			{
				field<CheckBox>(form, "toggleOnSelectCheck").Checked = true;
				field<Button>(form, "okButton").PerformClick();
			});
			// OK writes the config at once, before the window closes.
			Assert.Contains("toggleNodeOnSelect=\"true\"", File.ReadAllText(Path.Combine(this.home, "config/app.config")));
			this.close(panel);
			// A new panel reads the saved setting back.
			Assert.True(field<ApplicationSettings>(this.start(), "settings").ToggleNodeOnSelect);
		}

		/// <summary>
		/// Opens a dialog from its menu item and hands it, once shown, to the user's part.
		/// </summary>
		private static void dialog<T>(FlashHelpPanel panel, string menu, Action<Form> user) where T : Form
		{
			// The hook must be in place before the click, since activate does not return until the
			// modal dialog closes.
			whenShown(form => form is T, user);
			activate(panel, menu);
		}

		/// <summary>
		/// Hands the first open form that fits, once shown, to the user's part.
		/// </summary>
		private static void whenShown(Predicate<Form> fits, Action<Form> user)
		{
			// Taken on the test thread, so forms on another thread, such as the splash's, are
			// skipped.
			System.Threading.Thread testThread = System.Threading.Thread.CurrentThread;
			// Declared before it is assigned so the delegate can remove itself.
			EventHandler shown = null;
			shown = delegate
			{
				if (System.Threading.Thread.CurrentThread != testThread)
				{
					return;
				}
				foreach (Form form in Application.OpenForms)
				{
					if (fits(form))
					{
						// Removed before user runs, so a user part that opens more dialogs or
						// pumps events does not run it again.
						Application.Idle -= shown;
						user(form);
						break;
					}
				}
			};
			Application.Idle += shown;
		}

		[Fact]
		public void SettingsOfAnotherVersionOrUnreadableFallBackToTheDefaults()
		{
			// Version 0.1 is not the assembly's, so the file's values are dropped in favour of the
			// defaults.
			this.settings("0.1", "toggleNodeOnSelect=\"true\" startURL=\"about:blank\"");
			ApplicationSettings settings = field<ApplicationSettings>(this.start(), "settings");
			Assert.False(settings.ToggleNodeOnSelect);
			Assert.Equal(new ApplicationSettings().StartURL, settings.StartURL);

			File.WriteAllText(Path.Combine(this.home, "config/app.config"), "<ApplicationSettings");
			// A file that cannot be read also gives the defaults, whose theme is base.
			Assert.Equal("base", field<ApplicationSettings>(this.start(), "settings").Theme);
		}

		[Fact]
		public void KeepsTheToolbarLayoutForTheNextStart()
		{
			FlashHelpPanel panel = this.start();
			// The toolbar is moved by setting its dock line and offset; closing the window saves
			// them.
			field<TD.SandBar.ToolBar>(panel, "toolBar2").DockLine = 2;
			field<TD.SandBar.ToolBar>(panel, "toolBar2").DockOffset = 40;
			this.close(panel);

			TD.SandBar.ToolBar toolBar2 = field<TD.SandBar.ToolBar>(this.start(), "toolBar2");
			Assert.Equal(2, toolBar2.DockLine);
			Assert.Equal(40, toolBar2.DockOffset);
		}

		[Fact]
		public void CollapsesAndExpandsTheLeftPanel()
		{
			FlashHelpPanel panel = this.start();
			TabControl left = field<TabControl>(panel, "mainTabControl");
			int width = left.Width;

			activate(panel, "collapseSplitterContext");
			// Collapsed, the left panel keeps 25 pixels.
			Assert.Equal(25, left.Width);
			Assert.True(field<NJFLib.Controls.CollapsibleSplitter>(panel, "splitter1").Collapsed);
			activate(panel, "expandSplitterContext");
			// Expanding gives back the width from before collapsing.
			Assert.Equal(width, left.Width);
		}

		[Fact]
		public void SearchesForTheCommandLinesTermAndASecondLaunchs()
		{
			// -s followed by a term runs an index search at start.
			FlashHelpPanel panel = this.start("-s", "array");
			Assert.Equal(new[] { "Array class", "Array.push()" }, results(panel));

			// A second launch is done by writing the args file, which the panel watches; each line
			// holds one argument.
			File.WriteAllText(Path.Combine(this.home, "args"), "-s\nstring");
			// The watcher's event arrives later, so events are pumped until the results change.
			pumpUntil(() => results(panel).Length == 1);
			Assert.Equal(new[] { "String class" }, results(panel));
			// Reading the file is no new write: the search does not run again.
			field<TreeView>(panel, "searchResultsTree").Nodes.Clear();
			// One second of events with no new write must leave the cleared results empty.
			DateTime end = DateTime.Now.AddSeconds(1);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
			}
			Assert.Empty(results(panel));
		}
	}
}
