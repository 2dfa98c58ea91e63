/*
 * Runs a single-instance help browser. The window has a book tree, an index search tab and a
 * plugin search tab on the left, and tabbed embedded web browsers on the right. Main starts the
 * form only for the first instance; a later launch writes its arguments to an "args" file, which
 * the running form's file watcher reads and passes to processCommandLineArgs on the UI thread. On
 * Load, init runs the startup steps in a fixed order while a splash form on its own thread reports
 * progress. Tree clicks, search results, plugins and menu items all end in displayInBrowser, which
 * reuses the selected browser tab or adds one. Settings and the toolbar layout are loaded at
 * startup and written back in Dispose or when preferences change.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TD.SandBar;

namespace com.prirofen.mesh.flash.help
{
	public partial class FlashHelpPanel : Form
	{
		/// <summary>
		/// Opened in the system shell by resourceManHomeMenu_Activate, not in a browser tab.
		/// </summary>
		private const string homeUrl = "http://www.helpapp.example/files/helpapp/home_redirect.cfm";
		/// <summary>
		/// Shown in the current tab by startPageMenu_Activate under the title "Latest News".
		/// </summary>
		private const string latestNewsUrl = "http://www.helpapp.example/mxna/helppanel.cfm?category=Flash";
		/// <summary>
		/// Command group passed by reference to IOleCommandTarget.Exec in findInDocMenu_Activate;
		/// set once in the constructor.
		/// </summary>
		private Guid cmdGuid;
		private System.ComponentModel.IContainer components;
		private AxSHDocVw.AxWebBrowser helpBrowser;
		private System.Windows.Forms.TreeView helpTree;
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel infoStatusPanel;
		private System.Windows.Forms.StatusBarPanel errorIconPanel;
		/// <summary>
		/// Set in FlashHelpPanel_Load to logs/error.log under the startup folder, just before the
		/// logger is built from it.
		/// </summary>
		private String errorLogPath;
		/// <summary>
		/// Holds the open log window, or null; showLogViewer reuses it and logViewer_Closed clears
		/// it, so at most one viewer exists at a time.
		/// </summary>
		private LogViewer logViewer;
		/// <summary>
		/// Built once in initFindPanel and afterwards only shown; its OnFindNode event drives
		/// doNodeFind.
		/// </summary>
		private FindPanel findPanel;
		private System.Windows.Forms.TabPage browserStartTab;
		private System.Windows.Forms.TabPage referenceTab;
		private NJFLib.Controls.CollapsibleSplitter splitter1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Null until the first find, which keeps the find-next items disabled; afterwards it holds
		/// the term and case flag that find-next repeats.
		/// </summary>
		private FindNodeEventArgs lastFindArgs;
		private System.Windows.Forms.Panel searchPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox searchTypeCombo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox searchTermCombo;
		/// <summary>
		/// Index of the browser tab under the last right-click, or -1 when the click hit no tab;
		/// set in browserTabControl_MouseDown and read by the tab context menu handlers.
		/// </summary>
		private int lastBrowserTabIndex;
		/// <summary>
		/// Startup folder, set in FlashHelpPanel_Load; the logs, themes and search folders and the
		/// watched args file are resolved against it.
		/// </summary>
		private string workingDir;
		private System.Windows.Forms.TabControl browserTabControl;
		private System.Windows.Forms.TabControl mainTabControl;
		private System.Windows.Forms.TabPage onlineSearchTab;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckedListBox searchFilterListBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox searchInputCombo;
		private System.Windows.Forms.TreeView searchResultsTree;
		private System.Windows.Forms.Button searchIndexButton;
		private System.Windows.Forms.CheckBox matchCaseCheck;
		private System.Windows.Forms.TabPage searchTabPage;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton currentTabRadio;
		private System.Windows.Forms.RadioButton newTabRadio;
		private System.Windows.Forms.RadioButton newBrowserRadio;
		private System.Windows.Forms.CheckBox regexSearchCheck;
		/// <summary>
		/// Maps each search index's Name to the index; filled by parseHelpDirectory, which uses the
		/// same names as the texts of searchFilterListBox.
		/// </summary>
		private com.prirofen.mesh.flash.help.search.FlashSearchIndexCollection searchIndexes;
		private TD.SandBar.SandBarManager sandBarManager1;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		private TD.SandBar.MenuBar menuBar1;
		private TD.SandBar.MenuBarItem editMenu;
		private TD.SandBar.MenuButtonItem copyNodeNameMenu;
		private TD.SandBar.MenuButtonItem copyNodePathMenu;
		private TD.SandBar.MenuButtonItem findNodeMenu;
		private TD.SandBar.MenuButtonItem findNextNodeMenu;
		private TD.SandBar.MenuButtonItem openInBrowserMenu;
		private TD.SandBar.MenuButtonItem openInNewTabMenu;
		private TD.SandBar.MenuBarItem viewMenu;
		private TD.SandBar.MenuButtonItem alwayOnTopMenu;
		private TD.SandBar.MenuButtonItem openAllNodesMenu;
		private TD.SandBar.MenuButtonItem closeAllNodesMenu;
		private TD.SandBar.MenuButtonItem viewOpenNodeMenuItem;
		private TD.SandBar.MenuButtonItem viewOpenAllNodesHereMenuItem;
		private TD.SandBar.MenuButtonItem viewCloseNodeMenuItem;
		private TD.SandBar.MenuButtonItem viewCloseAllNodesHereMenuItem;
		private TD.SandBar.MenuButtonItem errorLogMenu;
		private TD.SandBar.MenuButtonItem preferencesMenu;
		private TD.SandBar.ContextMenuBarItem treeContextMenu;
		private TD.SandBar.MenuButtonItem copyNodeNameContext;
		private TD.SandBar.MenuButtonItem copyNodePathContext;
		private TD.SandBar.MenuButtonItem findNodeContext;
		private TD.SandBar.MenuButtonItem findNextNodeContext;
		private TD.SandBar.MenuButtonItem openNodeContext;
		private TD.SandBar.MenuButtonItem openAllNodesContext;
		private TD.SandBar.MenuButtonItem closeNodeContext;
		private TD.SandBar.MenuButtonItem closeAllNodesContext;
		private TD.SandBar.MenuButtonItem openInBrowserContext;
		private TD.SandBar.MenuButtonItem openInNewTabContext;
		private TD.SandBar.ContextMenuBarItem browserTabContext;
		private TD.SandBar.MenuButtonItem openInBrowserBrowserContext;
		private TD.SandBar.MenuButtonItem closeBrowserTabContext;
		private TD.SandBar.ContextMenuBarItem searchFilterContext;
		private TD.SandBar.MenuButtonItem checkAllContext;
		private TD.SandBar.MenuButtonItem uncheckAllContext;
		private TD.SandBar.ToolBar toolBar1;
		private TD.SandBar.ButtonItem openAllNodesButton;
		private TD.SandBar.ButtonItem closeAllNodesButton;
		private TD.SandBar.ButtonItem referenceTabButton;
		private TD.SandBar.ButtonItem searchTabButton;
		private TD.SandBar.ButtonItem onlineSearchTabButton;
		private TD.SandBar.ButtonItem openInShellButton;
		private TD.SandBar.ButtonItem openNewTabButton;
		private TD.SandBar.ButtonItem selectAllFiltersButton;
		private TD.SandBar.ButtonItem unselectAllFiltersButton;
		private TD.SandBar.ButtonItem closeCurrentTabButton;
		private TD.SandBar.ButtonItem findNodeButton;
		private TD.SandBar.MenuButtonItem openLivedDocsCurrentContext;
		private TD.SandBar.MenuButtonItem openLivedDocsNewContext;
		private TD.SandBar.MenuButtonItem openLivedDocsBrowserContext;
		private TD.SandBar.MenuBarItem goMenu;
		private TD.SandBar.MenuButtonItem startPageMenu;
		private TD.SandBar.ButtonItem findNextNodeButton;
		private TD.SandBar.ButtonItem copyNodeNameButton;
		private TD.SandBar.ButtonItem copyNodePathButton;
		private TD.SandBar.ButtonItem openNodeButton;
		private TD.SandBar.ButtonItem openChildNodesButton;
		private TD.SandBar.ButtonItem closeNodeButton;
		private TD.SandBar.ButtonItem closeChildNodesButton;
		private TD.SandBar.ButtonItem errorLogButton;
		private TD.SandBar.ButtonItem preferencesButton;
		private TD.SandBar.MenuButtonItem livedocsContext;
		/// <summary>
		/// Path of config/app.config, read by loadSettings and rewritten by saveSettings.
		/// </summary>
		private string configFilePath;
		/// <summary>
		/// Current settings object; loadSettings assigns one on every path, and updateSettings
		/// replaces it whole with the one from the preferences form.
		/// </summary>
		private ApplicationSettings settings;
		/// <summary>
		/// Watches the args file written by a second launch; created near the end of init.
		/// </summary>
		private FileSystemWatcher fw;
		private System.Windows.Forms.Button pluginSearchButton;
		/// <summary>
		/// Arguments of this launch, handled once in FlashHelpPanel_Load and then set to null.
		/// </summary>
		private string[] commandLineArgs;
		private TD.SandBar.MenuBarItem helpMenu;
		private System.Windows.Forms.Label resultsLabel;
		private TD.SandBar.ToolBar toolBar2;
		private TD.SandBar.MenuButtonItem searchTabMenu;
		private TD.SandBar.MenuButtonItem referenceTabMenu;
		private TD.SandBar.MenuButtonItem pluginsTabMenu;
		private TD.SandBar.ButtonItem browserRefreshButton;
		private TD.SandBar.MenuBarItem fileMenuBar;
		private TD.SandBar.MenuButtonItem exitMenu;
		/// <summary>
		/// Error log shared by the startup steps and the handlers; created in FlashHelpPanel_Load
		/// before init, because the failure paths write to it.
		/// </summary>
		private com.prirofen.mesh.log.Logger log;
		/// <summary>
		/// The config folder under the startup path; init creates it if missing, so the settings
		/// and layout files can be written later.
		/// </summary>
		private string configFileDirPath;
		/// <summary>
		/// Image index for resource document entries, copied from the theme in initTheme. initTheme
		/// runs before initResources, so the menu entries built there see it; if the theme fails
		/// first, the field keeps its default of 0.
		/// </summary>
		private int resourceDocIndex;
		private TD.SandBar.MenuButtonItem resourceManHomeMenu;
		/// <summary>
		/// Folder counterpart of resourceDocIndex, set and read in the same order.
		/// </summary>
		private int resourceFolderIndex;
		private TD.SandBar.ContextMenuBarItem splitterContext;
		private TD.SandBar.MenuButtonItem expandSplitterContext;
		private TD.SandBar.MenuButtonItem collapseSplitterContext;
		/// <summary>
		/// Width of the left tab control before the last collapse, which toggleMainTabState
		/// restores when expanding.
		/// </summary>
		private int splitterOpenWidth;
		private Assembly _assembly;
		private TD.SandBar.MenuButtonItem downloadThemesContext;
		private TD.SandBar.MenuButtonItem printMenu;
		private TD.SandBar.MenuButtonItem findInDocMenu;
		private TD.SandBar.MenuButtonItem aboutMenu;
		private TD.SandBar.MenuButtonItem downloadPluginsMenu;
		private TD.SandBar.MenuButtonItem searchHelpContext;
		private TD.SandBar.MenuButtonItem searchPluginsContext;
		private Stream _imageStream;
		/// <summary>
		/// The loaded icon theme, held during startup only; init sets it back to null at its end.
		/// </summary>
		private ImageTheme theme;
		/// <summary>
		/// Layout text read from the layout file, or null. It is applied in initSettings and
		/// compared with the current layout in saveSettings, so an unchanged layout is not
		/// rewritten.
		/// </summary>
		private string sandBarLayout;
		private ButtonItem browserBackButton;
		private ButtonItem browserForwardButton;
		private MenuButtonItem browserForwardMenu;
		private MenuButtonItem browserBackMenu;
		private MenuButtonItem browserStopMenu;
		private MenuButtonItem browserReloadMenu;
		private MenuButtonItem closeTabMenu;
		/// <summary>
		/// Path of config/layout, which keeps the toolbar arrangement between runs.
		/// </summary>
		private string layoutFilePath;
		private MenuButtonItem homePageMenu;
		/// <summary>
		/// Term and flags of the last index search. browser_DocumentComplete highlights with it,
		/// and it stays set until the next search replaces it.
		/// </summary>
		private SearchParams lastSearch;
		/// <summary>
		/// Product version of this build, compared with the version stored in the settings file and
		/// stamped into it on save.
		/// </summary>
		private string version;
		/// <summary>
		/// Static because StartSplash, a static method running on its own thread, creates it; init
		/// closes it and sets it back to null.
		/// </summary>
		private static SplashForm splash;

		/// <summary>
		/// Win32 calls used only by Main to bring a running instance's window to the front.
		/// </summary>
		[DllImport("user32.dll")]
		static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
		[DllImport("user32.dll")]
		static extern bool IsIconic(IntPtr hWnd);

		/// <summary>
		/// Win32 ShowWindow command that restores a minimized window to its normal size and
		/// position.
		/// </summary>
		public const int SW_RESTORE = 9; 

		/// <summary>
		/// Only builds the controls and stores the arguments. Loading waits for the Load event, so
		/// the log exists before any startup step can fail.
		/// </summary>
		public FlashHelpPanel(string[] args)
		{
			InitializeComponent();
			this.commandLineArgs = args;
			// Compared in loadSettings with the version saved in app.config to decide whether that
			// file is reused.
			this.version = Application.ProductVersion;
			// CGID_IWebBrowser, the command group of the MiscCommandTarget ids.
			this.cmdGuid = new Guid("ED016940-BD5B-11cf-BA4E-00C04FD70816");
		}
        
		/// <summary>
		/// The embedded ActiveX browser and the clipboard calls need a single-threaded apartment on
		/// the UI thread.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			bool createdNew;
			// The named mutex marks the first instance; createdNew is false when another process
			// already holds it.
			Mutex m = new Mutex(true, "FlashHelpPanelMesh", out createdNew);

			// A second launch forwards its arguments and exits without creating a form.
			if (createdNew == false)
			{
				// Arguments are joined with newline separators so the running instance can split
				// them back apart in OnCommandLineArgs.
				StringBuilder argBuilder = new StringBuilder();
				// Example: the arguments -s and Array become "-s\nArray\n" here, and "-s\nArray"
				// once the trailing newline is dropped.
				foreach(string arg in args)
				{
					argBuilder.Append(arg);
					argBuilder.Append("\n");
				}

				if(argBuilder.Length > 0)
				{
					// Drops the trailing newline so the split does not yield an empty last
					// argument. With no arguments the builder stays empty and nothing is removed.
					argBuilder.Remove(argBuilder.Length - 1, 1);
				}

				// The current process also matches the name, so the loop below skips it by Id.
				Process current = Process.GetCurrentProcess();
				// Processes are looked up by this assembly name, so the search finds the running
				// instance only when its process carries the same name.
				string fileName = Assembly.GetExecutingAssembly().GetName().Name;
				// Looks for other processes with the same assembly name to bring the running
				// window forward before handing over the arguments.
				Process[] processes = Process.GetProcessesByName(fileName);
				// Only the first other matching process gets focus; the loop stops after it.
				foreach (Process p in processes)
				{
					if (current.Id != p.Id)
					{
						IntPtr wHandle = p.MainWindowHandle;
						// A minimized window is restored first, because bringing it to the
						// foreground alone would leave it iconic.
						if (IsIconic(wHandle))
							ShowWindowAsync(wHandle, SW_RESTORE);
						SetForegroundWindow(wHandle);
						break; 
					}
				}

				try
				{
					// The running instance watches this "args" file and rereads it when it
					// changes; a failed write is ignored and this launch still exits.
					StreamWriter writer = new StreamWriter(Path.Combine(Application.StartupPath, "args"));
					// With no arguments the file gets an empty string. When the running instance
					// reads it, the split yields one empty argument, which processCommandLineArgs
					// ignores.
					writer.Write(argBuilder.ToString());
					writer.Flush();
					writer.Close();
				}
				catch(Exception)
				{
				}

                
				// Returning here ends the second launch; only the first instance reaches
				// Application.Run.
				return;
			}

			// Blocks until the main form closes; the form's Load event starts the real
			// initialization.
			Application.Run(new FlashHelpPanel(args));
            
			// Keeps the mutex reachable for the whole Application.Run call; if it were collected
			// early, a second launch could believe it was first.
			GC.KeepAlive(m);
		}
		

		/// <summary>
		/// Fills settings from config/app.config and sandBarLayout from the layout file. Every path
		/// through the first part assigns settings, so later steps read it without a null check.
		/// </summary>
		private void loadSettings()
		{
			// Declared outside the try so the finally block can close the stream whether or not
			// deserialization throws.
			XmlSerializer serializer = null;
			FileStream stream = null;
			try
			{
				serializer = new XmlSerializer(typeof(ApplicationSettings));
				FileInfo configFile = new FileInfo(configFilePath);
				// A first run has no file yet and gets the defaults.
				if(configFile.Exists)
				{
					stream = configFile.OpenRead();
					ApplicationSettings s = (ApplicationSettings)serializer.Deserialize(stream);
					// check for version mismatch
					if(s.Version != null && version.Equals(s.Version))
					{
						// Goes through the copy constructor, so only the fields it copies carry
						// over from the file.
						settings = new ApplicationSettings(s);
					}
					else
					{
						// A file saved by another version, or one with no version, is dropped as a
						// whole and the defaults are used instead.
						settings = new ApplicationSettings();
					}
				}
				else
				{
					settings = new ApplicationSettings();
				}
			}
			catch(Exception) 
			{
				// Any read or parse failure falls back to defaults instead of stopping startup.
				settings = new ApplicationSettings();
				// use default on failure.
			}
			finally
			{
				if(stream != null)
				{
					stream.Close();
				}
			}

			// The toolbar layout is read as raw text and applied later in initSettings; a missing
			// or unreadable file leaves the designer layout.
			if(File.Exists(layoutFilePath))
			{
				StreamReader layoutReader = null;
				try
				{
					layoutReader = new StreamReader(layoutFilePath);
					sandBarLayout = layoutReader.ReadToEnd();
				}
				catch(Exception e)
				{
					// On a read failure sandBarLayout stays null, so initSettings keeps the
					// designer layout and saveSettings later writes the current layout over the
					// file.
					log.AddMessage("Could not load application layout");
					log.AddMessage(e.Message);
					log.WriteQueue();
				}
				finally
				{
					if(layoutReader != null)
					{
						layoutReader.Close();
					}
				}
			}
		}

		/// <summary>
		/// Builds one Resources menu entry from a "folder" or "item" element and recurses into its
		/// children. Returns null on any failure, so that branch is skipped and the siblings still
		/// load.
		/// </summary>
		private ResourceMenuItem parseResourceNode(XmlNode node)
		{
			try
			{
				// The element name decides the entry kind: "folder" gets the folder image, and
				// "item" gets the document image and a url.
				String name = node.Name;
				// Every node must carry a "name" attribute; a missing one throws and the whole
				// node is dropped.
				String display = node.Attributes.GetNamedItem("name").InnerText;
				// Example: an item element with name "Docs" becomes an entry captioned "Docs"
				// whose Url is the text of its url attribute.
				ResourceMenuItem item = new ResourceMenuItem(display);
				// Activate opens the entry's Url in the current tab. Select goes to menuSelected,
				// which has no case for these entries and so clears the status text.
				item.Activate += new MenuButtonItem.ActivateEventHandler(rs_Activate);
				item.Select += new EventHandler(menuSelected);

				// An element named neither "folder" nor "item" still becomes an entry, with
				// neither image nor url set here.
				if(name.Equals("folder"))
				{
					item.ImageIndex = this.resourceFolderIndex;
				}
				else if(name.Equals("item"))
				{
					// Only "item" elements carry a url; a folder keeps a null Url.
					item.Url = node.Attributes.GetNamedItem("url").InnerText;
					item.ImageIndex = resourceDocIndex;
				}

                
				// Non-element children such as comments or whitespace text have no attributes, so
				// reading "name" throws; such a child is logged, returns null and is left out
				// below.
				XmlNodeList children = node.ChildNodes;
				foreach(XmlNode n in children)
				{
					ResourceMenuItem child = parseResourceNode(n);
					if(child != null)
					{
						item.MenuItems.Add(child);
					}
				}

				// Children are added in document order, so the submenu follows the file.
				return item;
			}
			catch(Exception e)
			{
				log.AddMessage("Error Parsing Resource node.");
				log.AddMessage(e.Message);
				log.WriteQueue();
				return null;
			}
		}

		/// <summary>
		/// Adds entries from config/resources.xml under the Go menu. A missing file means no extra
		/// entries.
		/// </summary>
		private void initResources()
		{
			// Holds the full path of config/resources.xml, not a folder.
			string resourcesDir = Path.Combine(this.configFileDirPath, "resources.xml");
			if(!File.Exists(resourcesDir))
			{
				return;
			}

			XmlDocument doc = new XmlDocument();
			// A malformed file throws out of this method. Because init calls it directly, the
			// exception reaches the catch in FlashHelpPanel_Load and ends the program through
			// exitAfterError.
			doc.Load(resourcesDir);
			// Only the first "resources" element is read; its absence throws into the caller.
			XmlNode root = doc.GetElementsByTagName("resources")[0];
			XmlNodeList nl = root.ChildNodes;
			foreach(XmlNode n in nl)
			{
				ResourceMenuItem item = parseResourceNode(n);
				if(item != null)
				{
					// Entries are appended after the designer's Go items, in file order.
					this.goMenu.MenuItems.Add(item);
				}
			}
		}

		/// <summary>
		/// The sender is an entry built by parseResourceNode; its caption becomes the tab title.
		/// </summary>
		private void rs_Activate(object sender, EventArgs e)
		{
			ResourceMenuItem rm = (ResourceMenuItem)sender;
			this.displayInBrowser(rm.Url, rm.Text, false);
		}

		/// <summary>
		/// Creates the find window once. As an owned form it stays with the main window, and
		/// TopMost keeps it above other windows while it is shown.
		/// </summary>
		private void initFindPanel()
		{
			findPanel = new FindPanel();
			findPanel.ShowInTaskbar = false;
			findPanel.Owner = this;
			findPanel.TopMost = true;
			findPanel.OnFindNode+=new FindPanel.FindeNodeEventHandler(findPanel_OnFindNode);
		}

		private void FlashHelpPanel_Load(object sender, System.EventArgs e)
		{
			// Set first because the log folder below and the later paths build on it.
			workingDir = Application.StartupPath;

			// Registered before anything else may fail, so unhandled errors reach exitAfterError
			// and are logged.
			AppDomain.CurrentDomain.UnhandledException +=new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			// The logs folder is created on demand, so the logger has a place to write.
			DirectoryInfo dir = new DirectoryInfo(Path.Combine(workingDir, "logs"));
			if(!dir.Exists)
			{
				dir.Create();
			}
			// The log must exist before init runs, because every init step writes its failures
			// here.
			this.errorLogPath = Path.Combine(dir.FullName, "error.log");
			this.log = new com.prirofen.mesh.log.Logger(errorLogPath);
            
			try
			{
				// Any exception from init, from opening the start page or from handling arguments
				// goes to the catch below.
				init();
				// open homepage
				this.displayInBrowser(settings.StartURL, "Latest News", false);
				// Arguments from this launch are processed once after the tree and indexes are
				// ready, then dropped.
				this.processCommandLineArgs(commandLineArgs);
				this.commandLineArgs = null;
			}
			catch(Exception ex)
			{
				// A startup failure is fatal: the user sees the message and the application exits.
				this.exitAfterError(ex);
			}
		}

		/// <summary>
		/// Listens for the args file that Main writes when a second copy is launched.
		/// </summary>
		private void initCommandLineWatcher()
		{
			this.fw = new FileSystemWatcher(this.workingDir);
			// Only the startup folder itself is watched, which is where Main writes.
			this.fw.IncludeSubdirectories = false;
			this.fw.Filter = "args";
			// Only LastWrite changes are watched, so a write from a second launch raises Changed
			// and reading the file does not.
			this.fw.NotifyFilter = NotifyFilters.LastWrite;
			// Changed is raised on a thread pool thread, so fw_Changed marshals the work to the UI
			// thread.
			this.fw.Changed +=new FileSystemEventHandler(fw_Changed);
			// Enabled at the end of init, so forwarded arguments are handled only once the tree,
			// indexes and plugins exist.
			this.fw.EnableRaisingEvents = true;
		}

		/// <summary>
		/// loadSettings must come first because both the menu check and the layout use what it
		/// read.
		/// </summary>
		private void initSettings()
		{
			this.loadSettings();
			// The form itself takes this value at the end of init, after the splash is closed.
			this.alwayOnTopMenu.Checked = settings.TopMost;
			if(sandBarLayout != null && sandBarLayout.Length > 0)
			{
				// Applied only when saved layout text exists; otherwise the designer arrangement
				// remains.
				this.sandBarManager1.SetLayout(sandBarLayout);
			}
		}

		/// <summary>
		/// Runs on its own thread with its own message loop so the splash keeps repainting while
		/// init blocks the UI thread.
		/// </summary>
		public static void StartSplash()
		{
			// Created on the splash thread, so only that thread touches it directly; other threads
			// go through Invoke.
			splash = new SplashForm();
			// Runs the splash message loop until init closes the form through Invoke.
			Application.Run(splash);                    
		}

		/// <summary>
		/// Marshals the text onto the splash thread; Invoke throws if the splash handle does not
		/// exist yet.
		/// </summary>
		public void SetSplashStatus(string msg) 
		{ 
			// Sender and event-args pair that matches SetStatus, which casts the second entry to
			// SplashFormEventArgs.
			object[] args = { this, new SplashFormEventArgs(msg) };
			splash.Invoke(new UpdateStatusEventHandler(splash.SetStatus), args); 
		}

		/// <summary>
		/// Performs startup in a set order. Settings load before everything that reads them, and
		/// the theme loads before the help files so image indexes and the error icon are ready. The
		/// help files load before the first node is selected, and the resource menu comes after the
		/// theme because it uses the theme's image indexes. The watcher starts last, and the splash
		/// closes only after the menu state is computed.
		/// </summary>
		private void init()
		{
			var t = new System.Threading.Thread(StartSplash);
			// A background thread, so a splash loop left running after a failed init does not keep
			// the process alive.
			t.IsBackground = true;
			t.Start();

			// Retries every 10 ms until the splash window has a handle and the first status update
			// succeeds.
			while (true)
			{
				try
				{
					// Invoke throws until the splash window's handle exists; the exception is
					// swallowed and the call is retried.
					SetSplashStatus("Initializing...");
					break;
				}
				catch
				{
				}

				System.Threading.Thread.Sleep(10);
			}

			// Config files live in a "config" folder beside the executable.
			this.configFileDirPath = Path.Combine(Application.StartupPath, "config");
			if (!Directory.Exists(configFileDirPath))
			{
				Directory.CreateDirectory(configFileDirPath);
			}
			this.configFilePath = Path.Combine(configFileDirPath, "app.config");
			this.layoutFilePath = Path.Combine(this.configFileDirPath, "layout");
			SetSplashStatus("Initializing Settings");
			this.initSettings();

			// Read after initSettings, so the stored choice, not a default, decides whether old
			// log entries are dropped.
			if(settings.ClearLogOnStart)
			{
				SetSplashStatus("Clearing Log");
				this.log.Clear();
			}
            
			SetSplashStatus("Initializing Find Panel");
			this.initFindPanel();
			// Saves the open width of the left panel before any collapse, so expanding can restore
			// it.
			this.splitterOpenWidth = this.mainTabControl.Width;
			SetSplashStatus("Loading Icon Theme");
			// Keeps the theme so displayErrorIcon can find the error icon while the help files
			// load.
			this.theme = this.initTheme();
			SetSplashStatus("Loading Help Files");
			this.initHelpFiles();

			// Selects the first book so menu state checks start with a node.
			if(this.helpTree.Nodes.Count > 0)
			{
				this.helpTree.SelectedNode = this.helpTree.Nodes[0];
			}

			loadSearchPlugins();
			SetSplashStatus("Loading Resources");
			this.initResources();

			SetSplashStatus("Loading Command Line Listener");
			this.initCommandLineWatcher();

			// Sets the enabled state of the menu items for the tab and node shown at start.
			checkItemState();

			// Closed through Invoke because the form belongs to the splash thread.
			if(splash != null)
			{
				// Close runs on the splash thread, which ends its Application.Run loop and lets
				// that thread finish.
				splash.Invoke(new MethodInvoker(splash.Close));
				splash.Dispose();
				// Nulled so later code sees that no splash remains.
				splash = null;

				// Setting TopMost true then back raises the main window above where the splash
				// was, then applies the user's setting.
				this.TopMost = true;
				this.TopMost = this.alwayOnTopMenu.Checked;
				// The theme reference is cleared after startup, so displayErrorIcon does nothing
				// after this point.
				theme = null;
			}
		}

		/// <summary>
		/// Loads themes/&lt;Theme&gt;/index.xml and assigns fixed image indexes. Each index assumes
		/// that theme image list order; a theme with fewer images fails, and the error is reported
		/// while startup goes on.
		/// </summary>
		public ImageTheme initTheme()
		{
			// Example: a Theme of "default" resolves to themes\default under the startup folder,
			// and index.xml is read from there.
			string iconDir = Path.Combine(Path.Combine(workingDir, "themes"), settings.Theme);

			ImageTheme imageTheme = null;
			ImageList imageList = null;

			SetSplashStatus("Loading Icon Theme : " + settings.Theme);

			try
			{
				// ImageTheme reads index.xml here; a missing or unreadable file throws into the
				// catch below.
				imageTheme = new ImageTheme(Path.Combine(iconDir, "index.xml"));
				imageList = imageTheme.GetImageList();
				// One image list is shared by the tree, both toolbars and the menu bar, so each
				// ImageTheme constant picks the same picture in every control.
				helpTree.ImageList = imageList;
				// Nodes show the closed folder, the selected one the open folder; leaf nodes later
				// get the document icon in helpTree_AfterExpand.
				helpTree.ImageIndex = ImageTheme.FOLDERCLOSEDINDEX;
				helpTree.SelectedImageIndex = ImageTheme.FOLDERSELECTINDEX;
				toolBar1.ImageList = imageList;

				toolBar2.ImageList = imageList;
				// Stored for initResources, which runs later and gives the resource menu entries
				// these images.
				resourceDocIndex = ImageTheme.RESOURCEDOCUMENTINDEX;
				resourceFolderIndex = ImageTheme.RESOURCEFOLDERINDEX;

				// ref index.
				this.openAllNodesButton.ImageIndex = ImageTheme.OPENALLNODESINDEX;
				this.closeAllNodesButton.ImageIndex = ImageTheme.CLOSEALLNODESINDEX;
				this.searchTabButton.ImageIndex = ImageTheme.SEARCHTABINDEX;
				this.referenceTabButton.ImageIndex = ImageTheme.REFERENCETABINDEX;
				this.onlineSearchTabButton.ImageIndex = ImageTheme.ONLINESEARCHTABINDEX;
				this.openInShellButton.ImageIndex = ImageTheme.OPENINSHELLINDEX;
				this.openNewTabButton.ImageIndex = ImageTheme.OPENINNEWTABINDEX;
				this.selectAllFiltersButton.ImageIndex = ImageTheme.SEARCHSELECTALLINDEX;
				this.unselectAllFiltersButton.ImageIndex = ImageTheme.SEARCHUNSELECTALLINDEX;
				// A toolbar button and the menu item it is linked to get the same index, so both
				// show the same picture.
				this.browserBackButton.ImageIndex = ImageTheme.BROWSERBACKINDEX;
				this.browserForwardButton.ImageIndex = ImageTheme.BROWSERFORWARDINDEX;
				this.closeCurrentTabButton.ImageIndex = ImageTheme.CLOSETABINDEX;
				this.findNodeButton.ImageIndex = ImageTheme.FINDNODEINDEX;
				this.browserRefreshButton.ImageIndex = ImageTheme.BROWSERREFRESHINDEX;
                
				this.browserBackMenu.ImageIndex = ImageTheme.BROWSERBACKINDEX;
				this.browserForwardMenu.ImageIndex = ImageTheme.BROWSERFORWARDINDEX;
				this.browserReloadMenu.ImageIndex = ImageTheme.BROWSERREFRESHINDEX;
				this.homePageMenu.ImageIndex = ImageTheme.BROWSERHOMEINDEX;

				this.findNextNodeButton.ImageIndex = ImageTheme.FINDNEXTNODEINDEX;
				this.closeTabMenu.ImageIndex = ImageTheme.CLOSETABINDEX;
				this.startPageMenu.ImageIndex = ImageTheme.LATESTRESOURCESINDEX;
				this.copyNodeNameButton.ImageIndex = ImageTheme.COPYNODENAMEINDEX;
				this.copyNodePathButton.ImageIndex = ImageTheme.COPYNODEPATHINDEX;
				this.openNodeButton.ImageIndex = ImageTheme.OPENNODEINDEX;
				this.openChildNodesButton.ImageIndex = ImageTheme.OPENCHILDNODESINDEX;
				this.closeNodeButton.ImageIndex = ImageTheme.CLOSENODEINDEX;
				this.closeChildNodesButton.ImageIndex = ImageTheme.CLOSECHILDNODESINDEX;
				this.errorLogButton.ImageIndex = ImageTheme.ERRORLOGINDEX;
				this.preferencesButton.ImageIndex = ImageTheme.PREFERENCESPANELINDEX;

				this.findNextNodeMenu.ImageIndex = ImageTheme.FINDNEXTNODEINDEX;
				this.copyNodeNameMenu.ImageIndex = ImageTheme.COPYNODENAMEINDEX;
				this.copyNodePathMenu.ImageIndex = ImageTheme.COPYNODEPATHINDEX;
				this.viewOpenNodeMenuItem.ImageIndex = ImageTheme.OPENNODEINDEX;
				this.viewOpenAllNodesHereMenuItem.ImageIndex = ImageTheme.OPENCHILDNODESINDEX;
				this.viewCloseNodeMenuItem.ImageIndex = ImageTheme.CLOSENODEINDEX;
				this.viewCloseAllNodesHereMenuItem.ImageIndex = ImageTheme.CLOSECHILDNODESINDEX;
				this.errorLogMenu.ImageIndex = ImageTheme.ERRORLOGINDEX;
				this.preferencesMenu.ImageIndex = ImageTheme.PREFERENCESPANELINDEX;

				menuBar1.ImageList = imageList;
				this.openAllNodesMenu.ImageIndex = ImageTheme.OPENALLNODESINDEX;
				this.closeAllNodesMenu.ImageIndex = ImageTheme.CLOSEALLNODESINDEX;
				this.findNodeMenu.ImageIndex = ImageTheme.FINDNODEINDEX;
				this.openInBrowserMenu.ImageIndex = ImageTheme.OPENINSHELLINDEX;
				this.openInNewTabMenu.ImageIndex = ImageTheme.OPENINNEWTABINDEX;
				this.printMenu.ImageIndex = ImageTheme.PRINTINDEX;
				this.referenceTabMenu.ImageIndex = ImageTheme.REFERENCETABINDEX;
				this.searchTabMenu.ImageIndex = ImageTheme.SEARCHTABINDEX;
				this.pluginsTabMenu.ImageIndex = ImageTheme.ONLINESEARCHTABINDEX;

				this.openInBrowserContext.ImageIndex = ImageTheme.OPENINSHELLINDEX;
				this.openInNewTabContext.ImageIndex = ImageTheme.OPENINNEWTABINDEX;
				this.openInBrowserBrowserContext.ImageIndex = ImageTheme.OPENINSHELLINDEX;
				this.closeBrowserTabContext.ImageIndex = ImageTheme.CLOSETABINDEX;
				this.findNodeContext.ImageIndex = ImageTheme.FINDNODEINDEX;
				this.findNextNodeContext.ImageIndex = ImageTheme.FINDNEXTNODEINDEX;
				this.livedocsContext.ImageIndex = ImageTheme.LIVEDOCSINDEX;
				this.copyNodeNameContext.ImageIndex = ImageTheme.COPYNODENAMEINDEX;
				this.copyNodePathContext.ImageIndex = ImageTheme.COPYNODEPATHINDEX;
				this.openNodeContext.ImageIndex = ImageTheme.OPENNODEINDEX;
				this.openAllNodesContext.ImageIndex = ImageTheme.OPENCHILDNODESINDEX;
				this.closeNodeContext.ImageIndex = ImageTheme.CLOSENODEINDEX;
				this.closeAllNodesContext.ImageIndex = ImageTheme.CLOSECHILDNODESINDEX;

				this.searchHelpContext.ImageIndex = ImageTheme.SEARCHTABINDEX;
				this.searchPluginsContext.ImageIndex = ImageTheme.ONLINESEARCHTABINDEX;
				this.checkAllContext.ImageIndex = ImageTheme.SEARCHSELECTALLINDEX;
				this.uncheckAllContext.ImageIndex = ImageTheme.SEARCHUNSELECTALLINDEX;
			}
			catch(Exception e)
			{
				log.AddMessage("Could not load all images from icons directory");
				log.AddMessage(iconDir);
				log.AddMessage(e.Message);
				log.WriteQueue();
				// Startup continues after this dialog; controls assigned before the failure keep
				// their images.
				MessageBox.Show("An error occured while loading the icon theme.\n\nYou should change themes via Tools > Preferences > Theme and restart the application.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            
			// Returns whatever was built: null if the constructor failed, or the theme even when a
			// later image assignment failed.
			return imageTheme;
		}

		/// <summary>
		/// Resolves three help folders from settings: user-installed extension help under the
		/// per-user application data folder, and the main and how-to help under the all-users
		/// application data folder. Missing paths are filled with defaults and written back to
		/// settings. Each enabled book then loads in its own try block, so a failing book is logged
		/// and the others still load. The extra compiled help files listed in settings load last.
		/// </summary>
		private void initHelpFiles()
		{
            
			// get default locations
			string fH_appLocation = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			string fH_rootLocation = Path.Combine(fH_appLocation, "Macromedia\\Flash MX 2004");
			string fH_helpDirPath = settings.UserHelpDirPath;
			string fH_howToDirPath = settings.FlashHowtoDirPath;
			string fH_flashHelpDirPath = settings.FlashHelpDirPath;
			string lang = settings.Language;
			// With no stored language, the first language folder found in this fixed order is
			// chosen and saved. If none exists, lang stays null and the paths below are built
			// without a language part.
			if(lang == null)
			{
				// Example: if only the "fr" and "ja" folders exist, "fr" is chosen because it
				// comes first in this list.
				string[] langs = new string[]{"en", "fr", "de", "it", "es", "sv", "pt", "ja", "zh", "cn", "tw", "ko"};
				int length = langs.Length;
				string test = "";
				for(int i = 0; i < length; i++)
				{
					test = langs[i];
					if(Directory.Exists(Path.Combine(fH_rootLocation, test)))
					{
						lang = test;
						settings.Language = lang;
						break;
					}
				}
			}

			if(fH_helpDirPath == null)
			{
				// Default paths are computed once and written to settings, so later starts reuse
				// them even if the folders move.
				fH_helpDirPath = Path.Combine(Path.Combine(fH_rootLocation, lang ?? ""), "Configuration\\HelpPanel\\Help\\");
				settings.UserHelpDirPath = fH_helpDirPath;
			}

			// The all-users location is computed only if one of the two shared paths is still
			// unset.
			if(fH_flashHelpDirPath == null || fH_howToDirPath == null)
			{
				string fH_commonAppLocation = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				string fH_commonRootLocation = Path.Combine(Path.Combine(fH_commonAppLocation, "Macromedia\\Flash MX 2004"), lang ?? "");

				if(fH_flashHelpDirPath == null)
				{
					fH_flashHelpDirPath = Path.Combine(fH_commonRootLocation, "Configuration\\HelpPanel\\Help\\");
					settings.FlashHelpDirPath = fH_flashHelpDirPath;
				}
				if(fH_howToDirPath == null)
				{
					fH_howToDirPath = Path.Combine(fH_commonRootLocation, "Configuration\\HelpPanel\\HowDoI");
					settings.FlashHowtoDirPath = fH_howToDirPath;
				}
			}

			// A new collection on each start; parseHelpDirectory adds one entry for each book
			// folder that has a readable index.
			this.searchIndexes = new com.prirofen.mesh.flash.help.search.FlashSearchIndexCollection();

			try
			{
				if(settings.ShowFlashHelpBooks)
				{
					SetSplashStatus("Loading Flash Help");
					// The HelpPath name becomes the caption of the root node.
					FlashTOCTreeNode helpNode1 = parseHelpDirectory(new HelpPath(fH_flashHelpDirPath, "Flash Help"));
					// this is hard to resolve otherwise
					helpNode1.HelpDirPath = fH_flashHelpDirPath;
					// Empty books are left out of the tree, though their search indexes are
					// already registered.
					if(helpNode1.Nodes.Count > 0)
					{
						helpTree.Nodes.Add(helpNode1);
					}
				}
			}
			catch(Exception ex)
			{
				log.AddMessage("Could not parse Flash Help files");
				log.AddMessage(fH_flashHelpDirPath);
				log.AddMessage(ex.Message);
				log.WriteQueue();
				// Marks the status bar; the logged lines above hold the details.
				this.displayErrorIcon();
			}

			try
			{
				if(settings.ShowFlashHowtoBooks)
				{
					SetSplashStatus("Loading Flash Howto");
					FlashTOCTreeNode helpNode2 = parseHelpDirectory(new HelpPath(fH_howToDirPath, "Flash HowDoI Help"));
					// this is hard to resolve otherwise
					helpNode2.HelpDirPath = fH_howToDirPath;
					if(helpNode2.Nodes.Count > 0)
					{
						helpTree.Nodes.Add(helpNode2);
					}
				}
			}
			catch(Exception ex)
			{
				log.AddMessage("Could not parse Flash HowTo Help files");
				log.AddMessage(fH_howToDirPath);
				log.AddMessage(ex.Message);
				log.WriteQueue();
				this.displayErrorIcon();
			}

			try
			{
				if(settings.ShowUserHelpBooks)
				{
					SetSplashStatus("Loading User Installed Flash Help");
					FlashTOCTreeNode userInstalledHelp = parseHelpDirectory(new HelpPath(fH_helpDirPath, "Installed Extensions Help"));
					// this is hard to resolve otherwise
					userInstalledHelp.HelpDirPath = fH_helpDirPath;

					if(userInstalledHelp.Nodes.Count > 0)
					{
						helpTree.Nodes.Add(userInstalledHelp);
					}
				}
			}
			catch(Exception ex)
			{
				log.AddMessage("Could not parse user installed help files");
				log.AddMessage(fH_helpDirPath);
				log.AddMessage(ex.Message);
				log.WriteQueue();
				this.displayErrorIcon();
			}

            
			// Extra help files from settings are added without an empty check; each one fails on
			// its own and is logged.
			HelpPath[] helpPaths = settings.HelpPaths;
			// Null when the settings list no extra help files.
			if(helpPaths != null)
			{
				foreach(HelpPath helpPath in helpPaths)
				{
					try
					{
						SetSplashStatus("Loading "+ helpPath.Name);
						// parseHtmlHelp renames the parsed root to the configured name before it
						// is added here.
						helpTree.Nodes.Add(parseHtmlHelp(helpPath));
					}
					catch(Exception e)
					{
						log.AddMessage("Error parsing " + helpPath.Name + " help file.");
						log.AddMessage(helpPath.Path);
						log.AddMessage(e.Message);
						log.WriteQueue();
						this.displayErrorIcon();
					}
				}
			}
		}

		/// <summary>
		/// Parses a compiled help file into a tree and captions the root with the configured
		/// display name.
		/// </summary>
		private FlashTOCTreeNode parseHtmlHelp(HelpPath path)
		{
			HtmlHelpFileParser parser = new HtmlHelpFileParser(path.Path);
			FlashTOCTreeNode node = parser.Parse();
			node.Text = path.Name;
			return node;
		}
        
		/// <summary>
		/// Treats each subdirectory holding help_toc.xml as one book under a root named after the
		/// path. Folders without that file are logged and skipped.
		/// </summary>
		private FlashTOCTreeNode parseHelpDirectory(HelpPath path)
		{
			DirectoryInfo rootDir;

			try
			{
				rootDir = new DirectoryInfo(path.Path);
			}
			catch(Exception ex)
			{
				// Wraps the DirectoryInfo failure; a path that simply does not exist fails later
				// in GetDirectories.
				throw new Exception("Help directory does not exist", ex);
			}
			
			// A folder that does not exist throws here. The exception goes to the try in
			// initHelpFiles that called this method, which logs it for that book.
			DirectoryInfo[] dirs = rootDir.GetDirectories();
			string helpFile;

			// Root node of one help group; it has no HelpDirPath until initHelpFiles sets one.
			FlashTOCTreeNode helpBookNode = new FlashTOCTreeNode(path.Name);
			// iterate through directories and create 
			foreach(DirectoryInfo dir in dirs)
			{
				string dirName = dir.FullName;
				helpFile = Path.Combine(dirName, "help_toc.xml");
				// Example: a group "Manuals" with a folder "Guide" shows "Loading Manuals :
				// Guide".
				SetSplashStatus("Loading " + path.Name + " : " + dir.Name);

				if(!File.Exists(helpFile))
				{
					// log error
					log.AddMessage("help_toc.xml file does not exist.");
					log.AddMessage(helpFile);
					log.WriteQueue();
					continue;
				}

				try
				{
					// Each book's table of contents is read from its own help_toc.xml.
					FlashHelpTOCParser parser = new FlashHelpTOCParser(helpFile);
					FlashTOCTreeNode helpNode = parser.parse();
					// create search index nodes:

					if(helpNode.HasSearchIndex)
					{
						// An index failure only loses search for this book; the book itself is
						// still added below.
						try
						{	
							// The index is keyed by its own Name, which also becomes the filter
							// list text; searchIndexButton_Click matches the two by that string.
							com.prirofen.mesh.flash.help.search.FlashSearchIndex searchIndex = new com.prirofen.mesh.flash.help.search.FlashSearchIndex(Path.Combine(dirName, "help_search_index.xml"), true);
							this.searchIndexes.Add(searchIndex.Name, searchIndex);
							// New filters start checked, so every index is searched by default.
							searchFilterListBox.Items.Add(searchIndex.Name, true);
						}
						catch(Exception e)
						{
							log.AddMessage("Error parsing help search index file.");
							log.AddMessage(Path.Combine(dirName, "help_search_index.xml"));
							log.AddMessage(e.Message);
							log.WriteQueue();
						}
					}

					// Books are added in the order in which GetDirectories returns the folders.
					helpBookNode.Nodes.Add(helpNode);
				}
				catch(Exception e)
				{
					log.AddMessage("Error parsing help file.");
					log.AddMessage(helpFile);
					log.AddMessage(e.Message);
					log.WriteQueue();
					this.displayErrorIcon();
					continue;
				}
			}

			return helpBookNode;
		}

		/// <summary>
		/// Shows a single error icon in the status bar after a help parsing error; later errors
		/// change nothing.
		/// </summary>
		private void displayErrorIcon()
		{
			// Sets the icon only once, no matter how many errors happen, and only while the theme
			// is still loaded.
			if(theme != null && errorIconPanel.Icon == null)
			{
				// The icon file comes from the theme folder. This runs during startup, while theme
				// is still set.
				errorIconPanel.Icon = new Icon(Path.Combine(theme.BaseDir, theme.ErrorStatusIcon));
				errorIconPanel.ToolTipText = "An error occured while parsing the help files.";
			}
		}

		/// <summary>
		/// Loads each file in the search folder as a search plugin and adds it to the plugin combo
		/// and to the tree's "Search Plugins" submenu. Without the folder there are no plugins.
		/// </summary>
		private void loadSearchPlugins()
		{
			SetSplashStatus("Loading Search Plugins");

			DirectoryInfo pluginsDir = new DirectoryInfo(Path.Combine(this.workingDir, "search"));
			if(!pluginsDir.Exists)
			{
				return;
			}

			// Every file in the search folder is tried as a plugin; files that fail to parse are
			// logged and skipped.
			FileInfo[] plugins = pluginsDir.GetFiles();
			foreach(FileInfo plugin in plugins)
			{
				com.prirofen.mesh.flash.help.search.SearchPluginParser parser = new com.prirofen.mesh.flash.help.search.SearchPluginParser(plugin.FullName, false);
				SetSplashStatus("Loading Search Plugins : " + plugin.Name);
				try
				{
					com.prirofen.mesh.flash.help.search.SearchPlugin p = parser.Parse();
					this.searchTypeCombo.Items.Add(p);
					// add to context menu
					MenuButtonItem mi = new MenuButtonItem(p.Name);
					mi.Activate += new MenuButtonItem.ActivateEventHandler(pluginSearchContext_Activate);
					this.searchPluginsContext.MenuItems.Add(mi);
				}
				catch(Exception e)
				{
					log.AddMessage("Error parsing search plugin.");
					log.AddMessage(plugin.FullName);
					log.AddMessage(e.Message);
					log.WriteQueue();
				}
			}

			// The submenu is disabled when no plugin loaded.
			searchPluginsContext.Enabled = this.searchPluginsContext.MenuItems.Count > 0;
			if(this.searchTypeCombo.Items.Count > 0)
			{
				// Selects the first plugin so the search button never sees a null SelectedItem;
				// with no plugins the button is disabled.
				this.searchTypeCombo.SelectedIndex = 0;
			}
			else
			{
				this.pluginSearchButton.Enabled = false;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout: the browser tabs fill the right of mainPanel, and the left tab
		/// control docks beside a collapsible splitter. Toolbar buttons are linked to menu items
		/// through BuddyMenu, and the Activate handlers are attached to the menu items. The four
		/// context menus sit in the menu bar's item list and are shown from code with Show.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FlashHelpPanel));
            this.splitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.helpTree = new System.Windows.Forms.TreeView();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.browserTabControl = new System.Windows.Forms.TabControl();
            this.browserStartTab = new System.Windows.Forms.TabPage();
            this.helpBrowser = new AxSHDocVw.AxWebBrowser();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.referenceTab = new System.Windows.Forms.TabPage();
            this.searchTabPage = new System.Windows.Forms.TabPage();
            this.resultsLabel = new System.Windows.Forms.Label();
            this.regexSearchCheck = new System.Windows.Forms.CheckBox();
            this.searchResultsTree = new System.Windows.Forms.TreeView();
            this.searchIndexButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.searchFilterListBox = new System.Windows.Forms.CheckedListBox();
            this.searchInputCombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.matchCaseCheck = new System.Windows.Forms.CheckBox();
            this.onlineSearchTab = new System.Windows.Forms.TabPage();
            this.searchPanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.newBrowserRadio = new System.Windows.Forms.RadioButton();
            this.newTabRadio = new System.Windows.Forms.RadioButton();
            this.currentTabRadio = new System.Windows.Forms.RadioButton();
            this.pluginSearchButton = new System.Windows.Forms.Button();
            this.searchTermCombo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.searchTypeCombo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.errorIconPanel = new System.Windows.Forms.StatusBarPanel();
            this.infoStatusPanel = new System.Windows.Forms.StatusBarPanel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.sandBarManager1 = new TD.SandBar.SandBarManager();
            this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
            this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
            this.topSandBarDock = new TD.SandBar.ToolBarContainer();
            this.toolBar2 = new TD.SandBar.ToolBar();
            this.browserBackButton = new TD.SandBar.ButtonItem();
            this.browserBackMenu = new TD.SandBar.MenuButtonItem();
            this.browserForwardButton = new TD.SandBar.ButtonItem();
            this.browserForwardMenu = new TD.SandBar.MenuButtonItem();
            this.browserRefreshButton = new TD.SandBar.ButtonItem();
            this.browserReloadMenu = new TD.SandBar.MenuButtonItem();
            this.closeCurrentTabButton = new TD.SandBar.ButtonItem();
            this.closeTabMenu = new TD.SandBar.MenuButtonItem();
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.fileMenuBar = new TD.SandBar.MenuBarItem();
            this.printMenu = new TD.SandBar.MenuButtonItem();
            this.exitMenu = new TD.SandBar.MenuButtonItem();
            this.editMenu = new TD.SandBar.MenuBarItem();
            this.copyNodeNameMenu = new TD.SandBar.MenuButtonItem();
            this.copyNodePathMenu = new TD.SandBar.MenuButtonItem();
            this.findInDocMenu = new TD.SandBar.MenuButtonItem();
            this.findNodeMenu = new TD.SandBar.MenuButtonItem();
            this.findNextNodeMenu = new TD.SandBar.MenuButtonItem();
            this.openInBrowserMenu = new TD.SandBar.MenuButtonItem();
            this.openInNewTabMenu = new TD.SandBar.MenuButtonItem();
            this.viewMenu = new TD.SandBar.MenuBarItem();
            this.alwayOnTopMenu = new TD.SandBar.MenuButtonItem();
            this.openAllNodesMenu = new TD.SandBar.MenuButtonItem();
            this.closeAllNodesMenu = new TD.SandBar.MenuButtonItem();
            this.viewOpenNodeMenuItem = new TD.SandBar.MenuButtonItem();
            this.viewOpenAllNodesHereMenuItem = new TD.SandBar.MenuButtonItem();
            this.viewCloseNodeMenuItem = new TD.SandBar.MenuButtonItem();
            this.viewCloseAllNodesHereMenuItem = new TD.SandBar.MenuButtonItem();
            this.referenceTabMenu = new TD.SandBar.MenuButtonItem();
            this.searchTabMenu = new TD.SandBar.MenuButtonItem();
            this.pluginsTabMenu = new TD.SandBar.MenuButtonItem();
            this.preferencesMenu = new TD.SandBar.MenuButtonItem();
            this.goMenu = new TD.SandBar.MenuBarItem();
            this.homePageMenu = new TD.SandBar.MenuButtonItem();
            this.browserStopMenu = new TD.SandBar.MenuButtonItem();
            this.startPageMenu = new TD.SandBar.MenuButtonItem();
            this.helpMenu = new TD.SandBar.MenuBarItem();
            this.errorLogMenu = new TD.SandBar.MenuButtonItem();
            this.aboutMenu = new TD.SandBar.MenuButtonItem();
            this.resourceManHomeMenu = new TD.SandBar.MenuButtonItem();
            this.downloadThemesContext = new TD.SandBar.MenuButtonItem();
            this.downloadPluginsMenu = new TD.SandBar.MenuButtonItem();
            this.treeContextMenu = new TD.SandBar.ContextMenuBarItem();
            this.copyNodeNameContext = new TD.SandBar.MenuButtonItem();
            this.copyNodePathContext = new TD.SandBar.MenuButtonItem();
            this.findNodeContext = new TD.SandBar.MenuButtonItem();
            this.findNextNodeContext = new TD.SandBar.MenuButtonItem();
            this.openNodeContext = new TD.SandBar.MenuButtonItem();
            this.openAllNodesContext = new TD.SandBar.MenuButtonItem();
            this.closeNodeContext = new TD.SandBar.MenuButtonItem();
            this.closeAllNodesContext = new TD.SandBar.MenuButtonItem();
            this.searchHelpContext = new TD.SandBar.MenuButtonItem();
            this.searchPluginsContext = new TD.SandBar.MenuButtonItem();
            this.livedocsContext = new TD.SandBar.MenuButtonItem();
            this.openLivedDocsCurrentContext = new TD.SandBar.MenuButtonItem();
            this.openLivedDocsNewContext = new TD.SandBar.MenuButtonItem();
            this.openLivedDocsBrowserContext = new TD.SandBar.MenuButtonItem();
            this.openInBrowserContext = new TD.SandBar.MenuButtonItem();
            this.openInNewTabContext = new TD.SandBar.MenuButtonItem();
            this.browserTabContext = new TD.SandBar.ContextMenuBarItem();
            this.openInBrowserBrowserContext = new TD.SandBar.MenuButtonItem();
            this.closeBrowserTabContext = new TD.SandBar.MenuButtonItem();
            this.searchFilterContext = new TD.SandBar.ContextMenuBarItem();
            this.checkAllContext = new TD.SandBar.MenuButtonItem();
            this.uncheckAllContext = new TD.SandBar.MenuButtonItem();
            this.splitterContext = new TD.SandBar.ContextMenuBarItem();
            this.expandSplitterContext = new TD.SandBar.MenuButtonItem();
            this.collapseSplitterContext = new TD.SandBar.MenuButtonItem();
            this.toolBar1 = new TD.SandBar.ToolBar();
            this.openAllNodesButton = new TD.SandBar.ButtonItem();
            this.closeAllNodesButton = new TD.SandBar.ButtonItem();
            this.referenceTabButton = new TD.SandBar.ButtonItem();
            this.searchTabButton = new TD.SandBar.ButtonItem();
            this.onlineSearchTabButton = new TD.SandBar.ButtonItem();
            this.openInShellButton = new TD.SandBar.ButtonItem();
            this.openNewTabButton = new TD.SandBar.ButtonItem();
            this.findNodeButton = new TD.SandBar.ButtonItem();
            this.selectAllFiltersButton = new TD.SandBar.ButtonItem();
            this.unselectAllFiltersButton = new TD.SandBar.ButtonItem();
            this.findNextNodeButton = new TD.SandBar.ButtonItem();
            this.copyNodeNameButton = new TD.SandBar.ButtonItem();
            this.copyNodePathButton = new TD.SandBar.ButtonItem();
            this.openNodeButton = new TD.SandBar.ButtonItem();
            this.openChildNodesButton = new TD.SandBar.ButtonItem();
            this.closeNodeButton = new TD.SandBar.ButtonItem();
            this.closeChildNodesButton = new TD.SandBar.ButtonItem();
            this.errorLogButton = new TD.SandBar.ButtonItem();
            this.preferencesButton = new TD.SandBar.ButtonItem();
            this.mainPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.browserTabControl.SuspendLayout();
            this.browserStartTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpBrowser)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.referenceTab.SuspendLayout();
            this.searchTabPage.SuspendLayout();
            this.onlineSearchTab.SuspendLayout();
            this.searchPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorIconPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoStatusPanel)).BeginInit();
            this.topSandBarDock.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpTree
            // 
            this.helpTree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.helpTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTree.HotTracking = true;
            this.helpTree.ImageIndex = -1;
            this.helpTree.Location = new System.Drawing.Point(0, 0);
            this.helpTree.Name = "helpTree";
            this.helpTree.SelectedImageIndex = -1;
            this.helpTree.Size = new System.Drawing.Size(248, 553);
            this.helpTree.TabIndex = 1;
            this.helpTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.helpTree_AfterExpand);
            this.helpTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.helpTree_KeyPress);
            this.helpTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.helpTree_MouseUp);
            this.helpTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.helpTree_AfterSelect);
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.mainPanel.Controls.Add(this.panel1);
            this.mainPanel.Controls.Add(this.splitter1);
            this.mainPanel.Controls.Add(this.mainTabControl);
            this.mainPanel.Location = new System.Drawing.Point(0, 48);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(920, 561);
            this.mainPanel.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.browserTabControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(275, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(645, 561);
            this.panel1.TabIndex = 8;
            // 
            // browserTabControl
            // 
            this.browserTabControl.Controls.Add(this.browserStartTab);
            this.browserTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserTabControl.Location = new System.Drawing.Point(0, 0);
            this.browserTabControl.Name = "browserTabControl";
            this.browserTabControl.SelectedIndex = 0;
            this.browserTabControl.Size = new System.Drawing.Size(645, 561);
            this.browserTabControl.TabIndex = 14;
            this.browserTabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.browserTabControl_MouseDown);
            // 
            // browserStartTab
            // 
            this.browserStartTab.Controls.Add(this.helpBrowser);
            this.browserStartTab.Location = new System.Drawing.Point(4, 22);
            this.browserStartTab.Name = "browserStartTab";
            this.browserStartTab.Size = new System.Drawing.Size(637, 535);
            this.browserStartTab.TabIndex = 0;
            this.browserStartTab.Text = "Start";
            // 
            // helpBrowser
            // 
            this.helpBrowser.ContainingControl = this;
            this.helpBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpBrowser.Enabled = true;
            this.helpBrowser.Location = new System.Drawing.Point(0, 0);
            this.helpBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("helpBrowser.OcxState")));
            this.helpBrowser.Size = new System.Drawing.Size(637, 535);
            this.helpBrowser.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.Control;
            this.splitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.splitter1.Collapsed = false;
            this.splitter1.Location = new System.Drawing.Point(275, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.TabIndex = 50;
            this.splitter1.TabStop = false;
            this.splitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            this.splitter1.Click += new System.EventHandler(this.splitter1_Click);
            this.splitter1.MouseLeave += new System.EventHandler(this.splitter1_MouseLeave);
            this.splitter1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter1_MouseDown);
            // 
            // mainTabControl
            // 
            this.mainTabControl.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.mainTabControl.Controls.Add(this.referenceTab);
            this.mainTabControl.Controls.Add(this.searchTabPage);
            this.mainTabControl.Controls.Add(this.onlineSearchTab);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.mainTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainTabControl.Multiline = true;
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(275, 561);
            this.mainTabControl.TabIndex = 0;
            this.mainTabControl.SelectedIndexChanged += new System.EventHandler(this.mainTabControl_SelectedIndexChanged);
            // 
            // referenceTab
            // 
            this.referenceTab.Controls.Add(this.helpTree);
            this.referenceTab.Location = new System.Drawing.Point(23, 4);
            this.referenceTab.Name = "referenceTab";
            this.referenceTab.Size = new System.Drawing.Size(248, 553);
            this.referenceTab.TabIndex = 0;
            this.referenceTab.Text = "Reference";
            // 
            // searchTabPage
            // 
            this.searchTabPage.Controls.Add(this.resultsLabel);
            this.searchTabPage.Controls.Add(this.regexSearchCheck);
            this.searchTabPage.Controls.Add(this.searchResultsTree);
            this.searchTabPage.Controls.Add(this.searchIndexButton);
            this.searchTabPage.Controls.Add(this.label4);
            this.searchTabPage.Controls.Add(this.searchFilterListBox);
            this.searchTabPage.Controls.Add(this.searchInputCombo);
            this.searchTabPage.Controls.Add(this.label3);
            this.searchTabPage.Controls.Add(this.matchCaseCheck);
            this.searchTabPage.Location = new System.Drawing.Point(23, 4);
            this.searchTabPage.Name = "searchTabPage";
            this.searchTabPage.Size = new System.Drawing.Size(248, 553);
            this.searchTabPage.TabIndex = 2;
            this.searchTabPage.Text = "Search";
            // 
            // resultsLabel
            // 
            this.resultsLabel.Location = new System.Drawing.Point(8, 208);
            this.resultsLabel.Name = "resultsLabel";
            this.resultsLabel.Size = new System.Drawing.Size(100, 16);
            this.resultsLabel.TabIndex = 16;
            // 
            // regexSearchCheck
            // 
            this.regexSearchCheck.Location = new System.Drawing.Point(112, 48);
            this.regexSearchCheck.Name = "regexSearchCheck";
            this.regexSearchCheck.Size = new System.Drawing.Size(128, 24);
            this.regexSearchCheck.TabIndex = 4;
            this.regexSearchCheck.Text = "Regular Expression";
            // 
            // searchResultsTree
            // 
            this.searchResultsTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.searchResultsTree.FullRowSelect = true;
            this.searchResultsTree.ImageIndex = -1;
            this.searchResultsTree.Location = new System.Drawing.Point(8, 224);
            this.searchResultsTree.Name = "searchResultsTree";
            this.searchResultsTree.SelectedImageIndex = -1;
            this.searchResultsTree.ShowLines = false;
            this.searchResultsTree.ShowPlusMinus = false;
            this.searchResultsTree.ShowRootLines = false;
            this.searchResultsTree.Size = new System.Drawing.Size(235, 328);
            this.searchResultsTree.TabIndex = 7;
            this.searchResultsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.searchResultsTree_AfterSelect);
            this.searchResultsTree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.searchResultsTree_BeforeCollapse);
            // 
            // searchIndexButton
            // 
            this.searchIndexButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.searchIndexButton.Location = new System.Drawing.Point(195, 200);
            this.searchIndexButton.Name = "searchIndexButton";
            this.searchIndexButton.Size = new System.Drawing.Size(48, 23);
            this.searchIndexButton.TabIndex = 6;
            this.searchIndexButton.Text = "Search";
            this.searchIndexButton.Click += new System.EventHandler(this.searchIndexButton_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 16);
            this.label4.TabIndex = 11;
            this.label4.Text = "Search in:";
            // 
            // searchFilterListBox
            // 
            this.searchFilterListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.searchFilterListBox.CheckOnClick = true;
            this.searchFilterListBox.Location = new System.Drawing.Point(8, 88);
            this.searchFilterListBox.Name = "searchFilterListBox";
            this.searchFilterListBox.Size = new System.Drawing.Size(235, 109);
            this.searchFilterListBox.TabIndex = 5;
            this.searchFilterListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.searchFilterListBox_MouseDown);
            this.searchFilterListBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchFilterListBox_KeyPress);
            // 
            // searchInputCombo
            // 
            this.searchInputCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.searchInputCombo.Location = new System.Drawing.Point(8, 24);
            this.searchInputCombo.Name = "searchInputCombo";
            this.searchInputCombo.Size = new System.Drawing.Size(235, 20);
            this.searchInputCombo.TabIndex = 2;
            this.searchInputCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchInputCombo_KeyPress);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "Find:";
            // 
            // matchCaseCheck
            // 
            this.matchCaseCheck.Location = new System.Drawing.Point(8, 48);
            this.matchCaseCheck.Name = "matchCaseCheck";
            this.matchCaseCheck.TabIndex = 3;
            this.matchCaseCheck.Text = "Match Case";
            // 
            // onlineSearchTab
            // 
            this.onlineSearchTab.Controls.Add(this.searchPanel);
            this.onlineSearchTab.Location = new System.Drawing.Point(23, 4);
            this.onlineSearchTab.Name = "onlineSearchTab";
            this.onlineSearchTab.Size = new System.Drawing.Size(248, 553);
            this.onlineSearchTab.TabIndex = 1;
            this.onlineSearchTab.Text = "Plugins";
            // 
            // searchPanel
            // 
            this.searchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.searchPanel.Controls.Add(this.groupBox1);
            this.searchPanel.Controls.Add(this.pluginSearchButton);
            this.searchPanel.Controls.Add(this.searchTermCombo);
            this.searchPanel.Controls.Add(this.label2);
            this.searchPanel.Controls.Add(this.searchTypeCombo);
            this.searchPanel.Controls.Add(this.label1);
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new System.Drawing.Size(248, 553);
            this.searchPanel.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.groupBox1.Controls.Add(this.newBrowserRadio);
            this.groupBox1.Controls.Add(this.newTabRadio);
            this.groupBox1.Controls.Add(this.currentTabRadio);
            this.groupBox1.Location = new System.Drawing.Point(96, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(144, 96);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Open Results In";
            // 
            // newBrowserRadio
            // 
            this.newBrowserRadio.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.newBrowserRadio.Location = new System.Drawing.Point(8, 64);
            this.newBrowserRadio.Name = "newBrowserRadio";
            this.newBrowserRadio.TabIndex = 13;
            this.newBrowserRadio.TabStop = true;
            this.newBrowserRadio.Text = "New Browser";
            // 
            // newTabRadio
            // 
            this.newTabRadio.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.newTabRadio.Location = new System.Drawing.Point(8, 40);
            this.newTabRadio.Name = "newTabRadio";
            this.newTabRadio.TabIndex = 12;
            this.newTabRadio.TabStop = true;
            this.newTabRadio.Text = "New Tab";
            // 
            // currentTabRadio
            // 
            this.currentTabRadio.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.currentTabRadio.Checked = true;
            this.currentTabRadio.Location = new System.Drawing.Point(8, 16);
            this.currentTabRadio.Name = "currentTabRadio";
            this.currentTabRadio.TabIndex = 11;
            this.currentTabRadio.TabStop = true;
            this.currentTabRadio.Text = "Current Tab";
            // 
            // pluginSearchButton
            // 
            this.pluginSearchButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.pluginSearchButton.Location = new System.Drawing.Point(184, 200);
            this.pluginSearchButton.Name = "pluginSearchButton";
            this.pluginSearchButton.Size = new System.Drawing.Size(56, 24);
            this.pluginSearchButton.TabIndex = 14;
            this.pluginSearchButton.Text = "Search";
            this.pluginSearchButton.Click += new System.EventHandler(this.pluginSearchButton_Click);
            // 
            // searchTermCombo
            // 
            this.searchTermCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.searchTermCombo.Location = new System.Drawing.Point(8, 24);
            this.searchTermCombo.MaxDropDownItems = 10;
            this.searchTermCombo.Name = "searchTermCombo";
            this.searchTermCombo.Size = new System.Drawing.Size(235, 20);
            this.searchTermCombo.TabIndex = 8;
            this.searchTermCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTermCombo_KeyPress);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Search in:";
            // 
            // searchTypeCombo
            // 
            this.searchTypeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.searchTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.searchTypeCombo.Location = new System.Drawing.Point(8, 64);
            this.searchTypeCombo.MaxDropDownItems = 15;
            this.searchTypeCombo.Name = "searchTypeCombo";
            this.searchTypeCombo.Size = new System.Drawing.Size(235, 20);
            this.searchTypeCombo.TabIndex = 9;
            this.searchTypeCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTypeCombo_KeyPress);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Find:";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 611);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.errorIconPanel,
            this.infoStatusPanel});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(920, 22);
            this.statusBar.TabIndex = 5;
            // 
            // errorIconPanel
            // 
            this.errorIconPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.errorIconPanel.Width = 22;
            // 
            // infoStatusPanel
            // 
            this.infoStatusPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.infoStatusPanel.MinWidth = 100;
            this.infoStatusPanel.Width = 882;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.progressBar.Location = new System.Drawing.Point(800, 616);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            this.progressBar.TabIndex = 8;
            this.progressBar.Visible = false;
            // 
            // sandBarManager1
            // 
            this.sandBarManager1.ActiveRenderer = null;
            this.sandBarManager1.BottomContainer = this.bottomSandBarDock;
            this.sandBarManager1.LeftContainer = this.leftSandBarDock;
            this.sandBarManager1.OwnerForm = this;
            this.sandBarManager1.RightContainer = this.rightSandBarDock;
            this.sandBarManager1.TopContainer = this.topSandBarDock;
            // 
            // bottomSandBarDock
            // 
            this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomSandBarDock.Location = new System.Drawing.Point(0, 633);
            this.bottomSandBarDock.Manager = this.sandBarManager1;
            this.bottomSandBarDock.Name = "bottomSandBarDock";
            this.bottomSandBarDock.Size = new System.Drawing.Size(920, 0);
            this.bottomSandBarDock.TabIndex = 12;
            // 
            // leftSandBarDock
            // 
            this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSandBarDock.Location = new System.Drawing.Point(0, 47);
            this.leftSandBarDock.Manager = this.sandBarManager1;
            this.leftSandBarDock.Name = "leftSandBarDock";
            this.leftSandBarDock.Size = new System.Drawing.Size(0, 586);
            this.leftSandBarDock.TabIndex = 10;
            // 
            // rightSandBarDock
            // 
            this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSandBarDock.Location = new System.Drawing.Point(920, 47);
            this.rightSandBarDock.Manager = this.sandBarManager1;
            this.rightSandBarDock.Name = "rightSandBarDock";
            this.rightSandBarDock.Size = new System.Drawing.Size(0, 586);
            this.rightSandBarDock.TabIndex = 11;
            // 
            // topSandBarDock
            // 
            this.topSandBarDock.Controls.Add(this.toolBar2);
            this.topSandBarDock.Controls.Add(this.menuBar1);
            this.topSandBarDock.Controls.Add(this.toolBar1);
            this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
            this.topSandBarDock.Manager = this.sandBarManager1;
            this.topSandBarDock.Name = "topSandBarDock";
            this.topSandBarDock.Size = new System.Drawing.Size(920, 47);
            this.topSandBarDock.TabIndex = 13;
            // 
            // toolBar2
            // 
            this.toolBar2.AllowVerticalDock = false;
            this.toolBar2.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.browserBackButton,
            this.browserForwardButton,
            this.browserRefreshButton,
            this.closeCurrentTabButton});
            this.toolBar2.Closable = false;
            this.toolBar2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBar2.DockLine = 1;
            this.toolBar2.DockOffset = 1;
            this.toolBar2.Guid = new System.Guid("095dcdc1-7419-4891-9f8f-fe180ff33863");
            this.toolBar2.Location = new System.Drawing.Point(496, 24);
            this.toolBar2.Name = "toolBar2";
            this.toolBar2.Size = new System.Drawing.Size(124, 23);
            this.toolBar2.TabIndex = 2;
            this.toolBar2.Tearable = false;
            this.toolBar2.Text = "toolBar2";
            // 
            // browserBackButton
            // 
            this.browserBackButton.BuddyMenu = this.browserBackMenu;
            this.browserBackButton.ToolTipText = "Back";
            // 
            // browserBackMenu
            // 
            this.browserBackMenu.Text = "Back";
            this.browserBackMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.browserBackMenu_Activate);
            this.browserBackMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // browserForwardButton
            // 
            this.browserForwardButton.BuddyMenu = this.browserForwardMenu;
            this.browserForwardButton.ToolTipText = "Forward";
            // 
            // browserForwardMenu
            // 
            this.browserForwardMenu.Text = "Forward";
            this.browserForwardMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.browserForwardMenu_Activate);
            this.browserForwardMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // browserRefreshButton
            // 
            this.browserRefreshButton.BuddyMenu = this.browserReloadMenu;
            this.browserRefreshButton.ToolTipText = "Refresh Current Tab.";
            // 
            // browserReloadMenu
            // 
            this.browserReloadMenu.Text = "Reload";
            this.browserReloadMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.browserReloadMenu_Activate);
            this.browserReloadMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // closeCurrentTabButton
            // 
            this.closeCurrentTabButton.BeginGroup = true;
            this.closeCurrentTabButton.BuddyMenu = this.closeTabMenu;
            this.closeCurrentTabButton.Enabled = false;
            this.closeCurrentTabButton.ToolTipText = "Close Current Tab";
            // 
            // closeTabMenu
            // 
            this.closeTabMenu.Enabled = false;
            this.closeTabMenu.Text = "&Close Tab";
            this.closeTabMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.closeTabMenu_Activate);
            // 
            // menuBar1
            // 
            this.menuBar1.AllowVerticalDock = false;
            this.menuBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.fileMenuBar,
            this.editMenu,
            this.viewMenu,
            this.goMenu,
            this.helpMenu,
            this.treeContextMenu,
            this.browserTabContext,
            this.searchFilterContext,
            this.splitterContext});
            this.menuBar1.Guid = new System.Guid("b634d937-6ebb-422f-a6fc-5255e92c04d6");
            this.menuBar1.Location = new System.Drawing.Point(2, 0);
            this.menuBar1.Movable = false;
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.Size = new System.Drawing.Size(918, 24);
            this.menuBar1.TabIndex = 0;
            this.menuBar1.Tearable = false;
            this.menuBar1.EnterMenuLoop += new System.EventHandler(this.menuBar1_EnterMenuLoop);
            this.menuBar1.ExitMenuLoop += new System.EventHandler(this.menuBar1_ExitMenuLoop);
            // 
            // fileMenuBar
            // 
            this.fileMenuBar.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.closeTabMenu,
            this.printMenu,
            this.exitMenu});
            this.fileMenuBar.Text = "File";
            this.fileMenuBar.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.fileMenuBar_BeforePopup);
            // 
            // printMenu
            // 
            this.printMenu.BeginGroup = true;
            this.printMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.printMenu.Text = "&Print...";
            this.printMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.printMenu_Activate);
            this.printMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // exitMenu
            // 
            this.exitMenu.BeginGroup = true;
            this.exitMenu.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            this.exitMenu.Text = "E&xit";
            this.exitMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.exitMenu_Activate);
            this.exitMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // editMenu
            // 
            this.editMenu.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.copyNodeNameMenu,
            this.copyNodePathMenu,
            this.findInDocMenu,
            this.findNodeMenu,
            this.findNextNodeMenu,
            this.openInBrowserMenu,
            this.openInNewTabMenu});
            this.editMenu.Text = "Edit";
            this.editMenu.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.editMenu_Popup);
            // 
            // copyNodeNameMenu
            // 
            this.copyNodeNameMenu.Text = "Copy Node &Name";
            this.copyNodeNameMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.copyNodeNameMenu_Click);
            this.copyNodeNameMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // copyNodePathMenu
            // 
            this.copyNodePathMenu.Text = "Copy Node &Path";
            this.copyNodePathMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.copyNodePathMenu_Click);
            this.copyNodePathMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // findInDocMenu
            // 
            this.findInDocMenu.BeginGroup = true;
            this.findInDocMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.findInDocMenu.Text = "&Find in Document...";
            this.findInDocMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.findInDocMenu_Activate);
            this.findInDocMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // findNodeMenu
            // 
            this.findNodeMenu.Text = "Find &Node";
            this.findNodeMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.findNodeMenu_Click);
            this.findNodeMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // findNextNodeMenu
            // 
            this.findNextNodeMenu.Enabled = false;
            this.findNextNodeMenu.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.findNextNodeMenu.Text = "Find N&ext Node";
            this.findNextNodeMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.findNextNodeMenu_Click);
            this.findNextNodeMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // openInBrowserMenu
            // 
            this.openInBrowserMenu.BeginGroup = true;
            this.openInBrowserMenu.Text = "Open in &Shell";
            this.openInBrowserMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openInBrowserMenu_Click);
            this.openInBrowserMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // openInNewTabMenu
            // 
            this.openInNewTabMenu.Text = "Open in New &Tab";
            this.openInNewTabMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openInNewTabContext_Click);
            this.openInNewTabMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // viewMenu
            // 
            this.viewMenu.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.alwayOnTopMenu,
            this.openAllNodesMenu,
            this.closeAllNodesMenu,
            this.viewOpenNodeMenuItem,
            this.viewOpenAllNodesHereMenuItem,
            this.viewCloseNodeMenuItem,
            this.viewCloseAllNodesHereMenuItem,
            this.referenceTabMenu,
            this.searchTabMenu,
            this.pluginsTabMenu,
            this.preferencesMenu});
            this.viewMenu.Text = "View";
            this.viewMenu.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.viewMenu_Popup);
            // 
            // alwayOnTopMenu
            // 
            this.alwayOnTopMenu.Text = "&Always on Top";
            this.alwayOnTopMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.alwayOnTopMenu_Click);
            this.alwayOnTopMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // openAllNodesMenu
            // 
            this.openAllNodesMenu.BeginGroup = true;
            this.openAllNodesMenu.Text = "&Open All Nodes";
            this.openAllNodesMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openAllNodesMenu_Click);
            this.openAllNodesMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // closeAllNodesMenu
            // 
            this.closeAllNodesMenu.Text = "&Close All Nodes";
            this.closeAllNodesMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.closeAllNodesMenu_Click);
            this.closeAllNodesMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // viewOpenNodeMenuItem
            // 
            this.viewOpenNodeMenuItem.BeginGroup = true;
            this.viewOpenNodeMenuItem.Text = "O&pen Node";
            this.viewOpenNodeMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.viewOpenNodeMenuItem_Click);
            this.viewOpenNodeMenuItem.Select += new System.EventHandler(this.menuSelected);
            // 
            // viewOpenAllNodesHereMenuItem
            // 
            this.viewOpenAllNodesHereMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.viewOpenAllNodesHereMenuItem.Text = "Open C&hild Nodes";
            this.viewOpenAllNodesHereMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.viewOpenAllNodesHereMenuItem_Click);
            this.viewOpenAllNodesHereMenuItem.Select += new System.EventHandler(this.menuSelected);
            // 
            // viewCloseNodeMenuItem
            // 
            this.viewCloseNodeMenuItem.Text = "C&lose Node";
            this.viewCloseNodeMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.viewCloseNodeMenuItem_Click);
            this.viewCloseNodeMenuItem.Select += new System.EventHandler(this.menuSelected);
            // 
            // viewCloseAllNodesHereMenuItem
            // 
            this.viewCloseAllNodesHereMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.viewCloseAllNodesHereMenuItem.Text = "Close Ch&ild Nodes";
            this.viewCloseAllNodesHereMenuItem.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.viewCloseAllNodesHereMenuItem_Click);
            this.viewCloseAllNodesHereMenuItem.Select += new System.EventHandler(this.menuSelected);
            // 
            // referenceTabMenu
            // 
            this.referenceTabMenu.BeginGroup = true;
            this.referenceTabMenu.Text = "&Reference";
            this.referenceTabMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.referenceTabMenu_Activate);
            // 
            // searchTabMenu
            // 
            this.searchTabMenu.Text = "&Search";
            this.searchTabMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.searchTabMenu_Activate);
            // 
            // pluginsTabMenu
            // 
            this.pluginsTabMenu.Text = "&Plugins";
            this.pluginsTabMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.pluginsTabMenu_Activate);
            // 
            // preferencesMenu
            // 
            this.preferencesMenu.BeginGroup = true;
            this.preferencesMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftP;
            this.preferencesMenu.Text = "P&references...";
            this.preferencesMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.preferencesMenu_Click);
            this.preferencesMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // goMenu
            // 
            this.goMenu.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.browserForwardMenu,
            this.browserBackMenu,
            this.homePageMenu,
            this.browserStopMenu,
            this.browserReloadMenu,
            this.startPageMenu});
            this.goMenu.Text = "Go";
            // 
            // homePageMenu
            // 
            this.homePageMenu.Text = "Home";
            this.homePageMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.homePageMenu_Activate);
            // 
            // browserStopMenu
            // 
            this.browserStopMenu.Text = "Stop";
            this.browserStopMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.browserStopMenu_Activate);
            this.browserStopMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // startPageMenu
            // 
            this.startPageMenu.BeginGroup = true;
            this.startPageMenu.Text = "&Latest Info";
            this.startPageMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.startPageMenu_Activate);
            this.startPageMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // helpMenu
            // 
            this.helpMenu.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.errorLogMenu,
            this.aboutMenu,
            this.resourceManHomeMenu,
            this.downloadThemesContext,
            this.downloadPluginsMenu});
            this.helpMenu.Text = "Help";
            // 
            // errorLogMenu
            // 
            this.errorLogMenu.BeginGroup = true;
            this.errorLogMenu.Text = "&Error Log...";
            this.errorLogMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.errorLogMenu_Click);
            this.errorLogMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // aboutMenu
            // 
            this.aboutMenu.BeginGroup = true;
            this.aboutMenu.Text = "&About Flash Resource Manager...";
            this.aboutMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.aboutMenu_Activate);
            this.aboutMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // resourceManHomeMenu
            // 
            this.resourceManHomeMenu.BeginGroup = true;
            this.resourceManHomeMenu.Text = "Flash &Resource Manager Homepage";
            this.resourceManHomeMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.resourceManHomeMenu_Activate);
            this.resourceManHomeMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // downloadThemesContext
            // 
            this.downloadThemesContext.Text = "&Download New Themes";
            this.downloadThemesContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.downloadThemesContext_Activate);
            this.downloadThemesContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // downloadPluginsMenu
            // 
            this.downloadPluginsMenu.Text = "Download New Plugins";
            this.downloadPluginsMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.downloadPluginsMenu_Activate);
            this.downloadPluginsMenu.Select += new System.EventHandler(this.menuSelected);
            // 
            // treeContextMenu
            // 
            this.treeContextMenu.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.copyNodeNameContext,
            this.copyNodePathContext,
            this.findNodeContext,
            this.findNextNodeContext,
            this.openNodeContext,
            this.openAllNodesContext,
            this.closeNodeContext,
            this.closeAllNodesContext,
            this.searchHelpContext,
            this.searchPluginsContext,
            this.livedocsContext,
            this.openInBrowserContext,
            this.openInNewTabContext});
            this.treeContextMenu.Text = "(treeContextMenu)";
            this.treeContextMenu.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.treeContextMenu_BeforePopup);
            // 
            // copyNodeNameContext
            // 
            this.copyNodeNameContext.Text = "Copy Node Name";
            this.copyNodeNameContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.copyNodeNameContext_Click);
            this.copyNodeNameContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // copyNodePathContext
            // 
            this.copyNodePathContext.Text = "Copy Node Path";
            this.copyNodePathContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.copyNodePathContext_Click);
            this.copyNodePathContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // findNodeContext
            // 
            this.findNodeContext.BeginGroup = true;
            this.findNodeContext.Text = "Find Node from Here";
            this.findNodeContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.findNodeMenu_Click);
            this.findNodeContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // findNextNodeContext
            // 
            this.findNextNodeContext.Enabled = false;
            this.findNextNodeContext.Text = "Find Next Node";
            this.findNextNodeContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.findNextNodeMenu_Click);
            this.findNextNodeContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // openNodeContext
            // 
            this.openNodeContext.BeginGroup = true;
            this.openNodeContext.Text = "Open";
            this.openNodeContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openNodeContext_Click);
            this.openNodeContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // openAllNodesContext
            // 
            this.openAllNodesContext.Text = "Open Child Nodes";
            this.openAllNodesContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openAllNodesContext_Click);
            this.openAllNodesContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // closeNodeContext
            // 
            this.closeNodeContext.Text = "Close";
            this.closeNodeContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.closeNodeContext_Click);
            this.closeNodeContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // closeAllNodesContext
            // 
            this.closeAllNodesContext.Text = "Close Child Nodes";
            this.closeAllNodesContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.closeAllNodesContext_Click);
            this.closeAllNodesContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // searchHelpContext
            // 
            this.searchHelpContext.BeginGroup = true;
            this.searchHelpContext.Text = "Search";
            this.searchHelpContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.searchHelpContext_Activate);
            this.searchHelpContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // searchPluginsContext
            // 
            this.searchPluginsContext.Text = "Search Plugins";
            this.searchPluginsContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // livedocsContext
            // 
            this.livedocsContext.BeginGroup = true;
            this.livedocsContext.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.openLivedDocsCurrentContext,
            this.openLivedDocsNewContext,
            this.openLivedDocsBrowserContext});
            this.livedocsContext.Text = "Livedocs";
            // 
            // openLivedDocsCurrentContext
            // 
            this.openLivedDocsCurrentContext.Text = "Current Tab";
            this.openLivedDocsCurrentContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openInLiveDocsContext_Activate);
            // 
            // openLivedDocsNewContext
            // 
            this.openLivedDocsNewContext.Text = "New Tab";
            this.openLivedDocsNewContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openInLiveDocsContext_Activate);
            // 
            // openLivedDocsBrowserContext
            // 
            this.openLivedDocsBrowserContext.Text = "New Browser";
            this.openLivedDocsBrowserContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openInLiveDocsContext_Activate);
            // 
            // openInBrowserContext
            // 
            this.openInBrowserContext.BeginGroup = true;
            this.openInBrowserContext.Text = "Open in Shell";
            this.openInBrowserContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openInBrowserContext_Click);
            this.openInBrowserContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // openInNewTabContext
            // 
            this.openInNewTabContext.Text = "Open in New Tab";
            this.openInNewTabContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openInNewTabContext_Click);
            this.openInNewTabContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // browserTabContext
            // 
            this.browserTabContext.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.openInBrowserBrowserContext,
            this.closeBrowserTabContext});
            this.browserTabContext.Text = "(browserTabContext)";
            // 
            // openInBrowserBrowserContext
            // 
            this.openInBrowserBrowserContext.Text = "Open in Browser";
            this.openInBrowserBrowserContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.openInBrowserBrowserContext_Click);
            this.openInBrowserBrowserContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // closeBrowserTabContext
            // 
            this.closeBrowserTabContext.Text = "Close";
            this.closeBrowserTabContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.closeBrowserTabContext_Click);
            this.closeBrowserTabContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // searchFilterContext
            // 
            this.searchFilterContext.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.checkAllContext,
            this.uncheckAllContext});
            this.searchFilterContext.Text = "(searchFilterContext)";
            // 
            // checkAllContext
            // 
            this.checkAllContext.Text = "Check All";
            this.checkAllContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.checkAllContext_Click);
            this.checkAllContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // uncheckAllContext
            // 
            this.uncheckAllContext.Text = "Uncheck All";
            this.uncheckAllContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.uncheckAllContext_Click);
            this.uncheckAllContext.Select += new System.EventHandler(this.menuSelected);
            // 
            // splitterContext
            // 
            this.splitterContext.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
            this.expandSplitterContext,
            this.collapseSplitterContext});
            // 
            // expandSplitterContext
            // 
            this.expandSplitterContext.Enabled = false;
            this.expandSplitterContext.Text = "Expand";
            this.expandSplitterContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.expandSplitterContext_Activate);
            // 
            // collapseSplitterContext
            // 
            this.collapseSplitterContext.Text = "Collapse";
            this.collapseSplitterContext.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.collapseSplitterContext_Activate);
            // 
            // toolBar1
            // 
            this.toolBar1.AllowVerticalDock = false;
            this.toolBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.openAllNodesButton,
            this.closeAllNodesButton,
            this.referenceTabButton,
            this.searchTabButton,
            this.onlineSearchTabButton,
            this.openInShellButton,
            this.openNewTabButton,
            this.findNodeButton,
            this.selectAllFiltersButton,
            this.unselectAllFiltersButton,
            this.findNextNodeButton,
            this.copyNodeNameButton,
            this.copyNodePathButton,
            this.openNodeButton,
            this.openChildNodesButton,
            this.closeNodeButton,
            this.closeChildNodesButton,
            this.errorLogButton,
            this.preferencesButton});
            this.toolBar1.DockLine = 1;
            this.toolBar1.Guid = new System.Guid("bc113a9d-3e65-4ca9-b86e-3227f001d6f6");
            this.toolBar1.Location = new System.Drawing.Point(2, 24);
            this.toolBar1.Movable = false;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.Size = new System.Drawing.Size(492, 23);
            this.toolBar1.TabIndex = 1;
            this.toolBar1.Tearable = false;
            // 
            // openAllNodesButton
            // 
            this.openAllNodesButton.BuddyMenu = this.openAllNodesMenu;
            this.openAllNodesButton.ToolTipText = "Open All Nodes";
            // 
            // closeAllNodesButton
            // 
            this.closeAllNodesButton.BuddyMenu = this.closeAllNodesMenu;
            this.closeAllNodesButton.ToolTipText = "Close All Nodes";
            // 
            // referenceTabButton
            // 
            this.referenceTabButton.BeginGroup = true;
            this.referenceTabButton.BuddyMenu = this.referenceTabMenu;
            this.referenceTabButton.ToolTipText = "Switch to Reference Tab";
            // 
            // searchTabButton
            // 
            this.searchTabButton.BuddyMenu = this.searchTabMenu;
            this.searchTabButton.ToolTipText = "Switch to Search Tab";
            // 
            // onlineSearchTabButton
            // 
            this.onlineSearchTabButton.BuddyMenu = this.pluginsTabMenu;
            this.onlineSearchTabButton.ToolTipText = "Switch to Online Search Tab";
            // 
            // openInShellButton
            // 
            this.openInShellButton.BeginGroup = true;
            this.openInShellButton.BuddyMenu = this.openInBrowserMenu;
            this.openInShellButton.ToolTipText = "Open in new Shell or Browser";
            // 
            // openNewTabButton
            // 
            this.openNewTabButton.BuddyMenu = this.openInNewTabMenu;
            this.openNewTabButton.ToolTipText = "Open the selected item in a new tab";
            // 
            // findNodeButton
            // 
            this.findNodeButton.BeginGroup = true;
            this.findNodeButton.BuddyMenu = this.findNodeMenu;
            this.findNodeButton.ToolTipText = "Find a Node";
            // 
            // selectAllFiltersButton
            // 
            this.selectAllFiltersButton.BeginGroup = true;
            this.selectAllFiltersButton.BuddyMenu = this.checkAllContext;
            this.selectAllFiltersButton.ToolTipText = "Select All Filters";
            // 
            // unselectAllFiltersButton
            // 
            this.unselectAllFiltersButton.BuddyMenu = this.uncheckAllContext;
            this.unselectAllFiltersButton.ToolTipText = "UnSelect All Filters";
            // 
            // findNextNodeButton
            // 
            this.findNextNodeButton.BeginGroup = true;
            this.findNextNodeButton.BuddyMenu = this.findNextNodeMenu;
            this.findNextNodeButton.Enabled = false;
            this.findNextNodeButton.ToolTipText = "Find next node";
            // 
            // copyNodeNameButton
            // 
            this.copyNodeNameButton.BuddyMenu = this.copyNodeNameMenu;
            this.copyNodeNameButton.ToolTipText = "Copy selected node name";
            // 
            // copyNodePathButton
            // 
            this.copyNodePathButton.BuddyMenu = this.copyNodePathMenu;
            this.copyNodePathButton.ToolTipText = "Copy selected node path";
            // 
            // openNodeButton
            // 
            this.openNodeButton.BuddyMenu = this.viewOpenNodeMenuItem;
            this.openNodeButton.ToolTipText = "Open selected node";
            // 
            // openChildNodesButton
            // 
            this.openChildNodesButton.BuddyMenu = this.viewOpenAllNodesHereMenuItem;
            this.openChildNodesButton.ToolTipText = "Open all nodes under selected node";
            // 
            // closeNodeButton
            // 
            this.closeNodeButton.BuddyMenu = this.viewCloseNodeMenuItem;
            this.closeNodeButton.ToolTipText = "Close selected node";
            // 
            // closeChildNodesButton
            // 
            this.closeChildNodesButton.BuddyMenu = this.viewCloseAllNodesHereMenuItem;
            this.closeChildNodesButton.ToolTipText = "Close all children of selected node";
            // 
            // errorLogButton
            // 
            this.errorLogButton.BuddyMenu = this.errorLogMenu;
            this.errorLogButton.ToolTipText = "View error log";
            this.errorLogButton.Visible = false;
            // 
            // preferencesButton
            // 
            this.preferencesButton.BuddyMenu = this.preferencesMenu;
            this.preferencesButton.ToolTipText = "View preferences";
            this.preferencesButton.Visible = false;
            // 
            // FlashHelpPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(920, 633);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.Name = "FlashHelpPanel";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flash Resource Manager";
            this.Load += new System.EventHandler(this.FlashHelpPanel_Load);
            this.mainPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.browserTabControl.ResumeLayout(false);
            this.browserStartTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helpBrowser)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.referenceTab.ResumeLayout(false);
            this.searchTabPage.ResumeLayout(false);
            this.onlineSearchTab.ResumeLayout(false);
            this.searchPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorIconPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoStatusPanel)).EndInit();
            this.topSandBarDock.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		protected override void Dispose( bool disposing )
		{
            // Settings are saved on the first dispose, while the toolbars are still there (Mono
            // disposes the form twice at exit); a failure is logged and never stops shutdown.
            try
			{
				if(!this.IsDisposed)
				{
					this.saveSettings();
				}
			}
            catch(Exception ex)
			{
				log.AddMessage("Cannot save setttings");
				log.AddMessage(ex.Message);
				log.AddMessage(ex.StackTrace);
				log.WriteQueue();
			}
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Reports a fatal error: it shows the message, logs it and asks the application to exit.
		/// It is called for startup failures and from the unhandled exception handler.
		/// </summary>
		private void exitAfterError(Exception e)
		{
			MessageBox.Show("An error has occured and the program cannot continue to run.\n\nPlease send the error.log file to support@helpapp.example.\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			// The dialog is modal, so these log lines are written only after the user closes it.
			log.AddMessage("FATAL ERROR");
			log.AddMessage(e.Message);
			log.AddMessage(e.StackTrace);
			log.WriteQueue();
			// Exit only posts shutdown, so code after the call that triggered this still runs.
			Application.Exit();
		}

		/// <summary>
		/// Writes app.config when the settings changed, and the layout file when the layout differs
		/// from the loaded text. It throws on failure; Dispose and updateSettings catch and log the
		/// exception.
		/// </summary>
		private void saveSettings()
		{
			StreamWriter writer;
			XmlSerializer serializer;
			// The settings file is rewritten only when a setter marked it changed; the layout is
			// compared with the loaded text separately.
			if(this.settings.SettingsChanged)
			{
				// Stamping the current version makes the next load accept this file.
				settings.Version = this.version;
				writer = null;
				serializer = null;
				try
				{
					serializer = new XmlSerializer(typeof(ApplicationSettings));
                    
					// The false argument truncates any existing file.
					writer = new StreamWriter(configFilePath, false);
					serializer.Serialize(writer, settings);
					// Clears the changed flag only after a successful write, so a failed save is
					// tried again at the next save.
					settings.Saved();
				}
				catch(Exception e)
				{
					// The inner exception keeps the original cause for the log.
					throw new Exception("Could not save settings.", e);
				}
				finally
				{
					if(writer != null)
					{
						writer.Close();
					}
				}
			}

			// save layout
			string layout = this.sandBarManager1.GetLayout(true);
			// Writes the layout only when it differs from what was loaded at startup.
			if(sandBarLayout == null || !sandBarLayout.Equals(layout))
			{
				StreamWriter layoutWriter = null;
				
				try
				{
					layoutWriter = new StreamWriter(layoutFilePath, false);
					layoutWriter.AutoFlush = true;
					layoutWriter.Write(layout);
				}
				catch(Exception e)
				{
					throw new Exception("Cold not save layout", e);
				}
				finally
				{
					if(layoutWriter != null)
					{
						layoutWriter.Close();
					}
				}
			}
		}
        
		/// <summary>
		/// Navigates the browser in the selected tab, or in a new tab built like the designer's
		/// helpBrowser. Returns the browser used, so callers can hook its events.
		/// </summary>
		private AxSHDocVw.AxWebBrowser displayInBrowser(string url, string title, bool displayInNewTab)
		{
			// t stays null when the current tab is reused; it is read only when displayInNewTab is
			// true.
			AxSHDocVw.AxWebBrowser b = null;
			TabPage t = null;

			if(!displayInNewTab)
			{
				// Assumes every tab's first control is its browser.
				TabPage currentTab = (TabPage)this.browserTabControl.Controls[this.browserTabControl.SelectedIndex];
				// Reusing a tab also replaces its caption with the new title.
				currentTab.Text = title;
				b = (AxSHDocVw.AxWebBrowser)currentTab.Controls[0];
			}
			else
			{
				// create a new one
				t = new TabPage(title);
				b = new AxSHDocVw.AxWebBrowser();
				((System.ComponentModel.ISupportInitialize)(b)).BeginInit();
				
				// Loads the form's resources to get the browser's stored ActiveX state.
				ResourceManager resources = new ResourceManager(typeof(FlashHelpPanel));

				// Added to the page before its properties are set; Dock Fill then sizes it to the
				// page, whatever Size is set below.
				t.Controls.Add(b);
				b.ContainingControl = this;
				b.Dock = System.Windows.Forms.DockStyle.Fill;
				b.Enabled = true;
				b.Location = new System.Drawing.Point(0, 0);
				// The ActiveX state comes from the "browser.OcxState" resource, which must exist
				// alongside "helpBrowser.OcxState".
				b.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("browser.OcxState")));
				b.Size = new System.Drawing.Size(589, 446);
				
				((System.ComponentModel.ISupportInitialize)(b)).EndInit();
			}

			// Navigate takes its optional arguments by reference as objects, so they need local
			// variables.
			object zero = 0;
			object no = "";
			// Navigation starts before the tab is added to the control; Navigate flags 0 and empty
			// strings for the other arguments.
			b.Navigate(url, ref zero, ref no, ref no, ref no);

			if(displayInNewTab)
			{
				// Background tabs are added without switching to them when OpenTabsInBackground is
				// set.
				this.createBrowserTab(t);
				if(!settings.OpenTabsInBackground)
				{
					this.browserTabControl.SelectedTab = t;
				}
			}

			return b;
		}

		/// <summary>
		/// Takes the settings object from the preferences form, replaces the current one and saves
		/// at once. saveSettings writes the file only if that object reports a change. Things
		/// loaded at startup, such as the tree and the theme, are not reloaded here.
		/// </summary>
		private void updateSettings(ApplicationSettings settings)
		{
			this.settings = settings;
			try
			{
				this.saveSettings();
			}
			catch(Exception e)
			{
				log.AddMessage("Could not Save Settings");
				log.AddMessage(e.Message);
				log.AddMessage(e.StackTrace);
				log.WriteQueue();
			}
		}

		/// <summary>
		/// Applies the menu check to the window and stores it in settings, so it is restored at the
		/// next start and after each menu loop.
		/// </summary>
		private void updateAlwaysOnTop()
		{
			bool val = alwayOnTopMenu.Checked;
			this.TopMost = val;
			this.settings.TopMost = val;        
		}

		private void copySelectedNodeNameToClipBoard()
		{
			// The true argument keeps the text on the clipboard after the application exits.
			Clipboard.SetDataObject(this.helpTree.SelectedNode.Text, true);
		}

		/// <summary>
		/// Copies the file path of the selected node, or nothing when createHelpPath gives null.
		/// </summary>
		private void copySelectedNodePathToClipBoard()
		{
			FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.SelectedNode;
			string path = this.createHelpPath(node);
			if(path == null)
			{
				return;
			}

			Clipboard.SetDataObject(path, true);
		}

		/// <summary>
		/// Returns null when the node has no base directory. Returns the directory alone for nodes
		/// without a file, for example a book root.
		/// </summary>
		private string createHelpPath(FlashTOCTreeNode node)
		{
			if(node == null)
			{
				return null;
			}

			string basePath = node.HelpDirPath;
			string filePath = node.HelpFileName;

			if(basePath == null)
			{
				return null;
			}

			if(filePath == null)
			{
				return basePath;
			}

			// Example: base "help\book" and file "page.html" give "help\book\page.html"; a rooted
			// file name would replace the base entirely.
			return Path.Combine(basePath, filePath);
		}

		/// <summary>
		/// Opens a node's page in the current or a new tab; folders and nodes without a base folder
		/// do nothing.
		/// </summary>
		private void openNodeInBrowser(FlashTOCTreeNode node, bool openInNewTab)
		{
			string fileName = node.HelpFileName;			
			if(fileName == null)
			{
				return;
			}
			string path = this.createHelpPath(node);
			if(path == null)
			{
				return;
			}
            
			this.displayInBrowser(path, node.Text, openInNewTab);
		}

		/// <summary>
		/// Hands the selected node's path to the shell, which opens it with the default program; a
		/// node without a file passes its folder.
		/// </summary>
		private void openSelectedNodeInShell()
		{
			FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.SelectedNode;
			if(node == null)
			{
				return;
			}
			string path = this.createHelpPath(node);
			if(path == null)
			{
				return;
			}

			// A local path becomes a file URI here; a relative path makes the constructor throw.
			Uri uri = new Uri(path);
			this.openUriInShell(uri);
		}

		private void openUriInShell(Uri uri)
		{
			// Process.Start with a URI string lets the shell choose the handler, such as the
			// default browser or file viewer.
			Process.Start(uri.ToString());
		}

		private void openUrlInShell(string url)
		{
			this.openUriInShell(new Uri(url));
		}

		/// <summary>
		/// Opens the log window, or brings an open one to the front instead of creating another.
		/// </summary>
		private void showLogViewer()
		{
			if(this.logViewer != null)
			{
				this.logViewer.BringToFront();
				return;
			}
			this.logViewer = new LogViewer(this.log);
			logViewer.Closed+=new EventHandler(logViewer_Closed);
			logViewer.ShowInTaskbar = false;
			logViewer.TopMost = true;
			logViewer.Show();
		}

		/// <summary>
		/// Returns the first node in this subtree whose text contains the term, checking the node
		/// itself first and then going depth first.
		/// </summary>
		private TreeNode findNode(TreeNode node, string searchTerm, bool matchCase)
		{
			if(node == null)
			{
				return null;
			}

			// Without matchCase both sides are lowercased, so "Array" matches "array".
			string nodeText = matchCase ? node.Text : node.Text.ToLower();
			string term = matchCase ? searchTerm : searchTerm.ToLower();


			// A plain substring test: the term "sort" matches a node titled "Array.sort()".
			if(nodeText.IndexOf(term)>-1)
			{
				// A match is selected as soon as it is found, before the result comes back up.
				this.helpTree.SelectedNode = node;
				return node;
			}

			// Depth first: a node's whole subtree is searched before its next sibling.
			return this.findNode(node.Nodes, searchTerm, matchCase);
		}

		/// <summary>
		/// Tries each node and its subtree in order and stops at the first hit.
		/// </summary>
		private TreeNode findNode(TreeNodeCollection nodes, string searchTerm, bool matchCase)
		{
			int nodeCount = nodes.Count;
			TreeNode node;
			for(int i = 0; i < nodeCount; i++)
			{
				node = this.findNode(nodes[i], searchTerm, matchCase);
				if(node != null)
				{
					return node;
				}
			}

			return null;
		}

		/// <summary>
		/// Runs a find below the selected node and selects the hit, or tells the user nothing was
		/// found.
		/// </summary>
		private void doNodeFind(FindNodeEventArgs e)
		{
			// Searches only below the selected node, and a found node becomes the selection. So
			// "find next" starts below the last match, not after it.
			TreeNode node = this.findNode(this.helpTree.SelectedNode.Nodes, e.SearchTerm, e.MatchCase);
			if(node == null)
			{
				MessageBox.Show("Cannot find Node named \""+ e.SearchTerm +"\" under the selected node.", "Flash Help Panel", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			this.helpTree.SelectedNode = node;
		}

		/// <summary>
		/// Adds a tab and updates the Close Tab item for the new count.
		/// </summary>
		private void createBrowserTab(TabPage tab)
		{
			this.browserTabControl.Controls.Add(tab);
			this.checkCloseTabStatus();
		}

		/// <summary>
		/// Removes and disposes the tab at the index while keeping at least one tab.
		/// </summary>
		private void removeBrowserTab(int tabIndex)
		{
			// The last tab is never removed, and -1 (no tab under the click) is ignored.
			if(this.browserTabControl.TabPages.Count > 1 && tabIndex > -1)
			{
				TabPage tab = this.browserTabControl.TabPages[tabIndex];
				this.browserTabControl.Controls.RemoveAt(tabIndex);
				// The page and its browser are released with the tab.
				tab.Dispose();
				// Resets the remembered tab, because indexes after the removed tab have shifted.
				lastBrowserTabIndex = -1;
				this.checkCloseTabStatus();
			}
		}

		/// <summary>
		/// Close Tab is enabled only with two or more tabs; closeCurrentTabButton is linked to this
		/// menu item.
		/// </summary>
		private void checkCloseTabStatus()
		{
			closeTabMenu.Enabled = (this.browserTabControl.TabPages.Count > 1);
		}

		private void processCommandLineArgs(string[] args)
		{
			// Only the form "-s <term>" is recognised: it runs an index search for the term. Other
			// arguments are ignored.
			if(args.Length > 1 && args[0].Equals("-s"))
			{
				// The Search tab is shown first so the results are visible.
				this.mainTabControl.SelectedTab = this.searchTabPage;
				this.searchInputCombo.Text = args[1];
				// Runs the same handler as a click. Example: launching with -s Array searches the
				// checked indexes for "Array".
				this.searchIndexButton.PerformClick();
			}
		}

		/// <summary>
		/// Lets showLogViewer create a new window next time.
		/// </summary>
		private void logViewer_Closed(object sender, EventArgs e)
		{
			this.logViewer = null;
		}

		/// <summary>
		/// On the first expand only, childless children get the document icon;
		/// HasExpanded stops this running again.
		/// </summary>
		private void helpTree_AfterExpand(object sender, TreeViewEventArgs e)
		{
			FlashTOCTreeNode node = (FlashTOCTreeNode)e.Node;
			if(node.HasExpanded)
			{
				return;
			}

			TreeNodeCollection childs = node.Nodes;
			// The foreach cast assumes every child is a FlashTOCTreeNode.
			foreach(FlashTOCTreeNode child in childs)
			{
				if(child.Nodes.Count < 1)
				{
					child.ImageIndex = ImageTheme.HELPDOCUMENTINDEX;
					child.SelectedImageIndex = ImageTheme.HELPDOCUMENTINDEX;
				}
			}

			node.HasExpanded = true;
		}

		/// <summary>
		/// Flips the check by hand and then applies it to the form and the settings.
		/// </summary>
		private void alwayOnTopMenu_Click(object sender, System.EventArgs e)
		{
			this.alwayOnTopMenu.Checked = !this.alwayOnTopMenu.Checked;
			this.updateAlwaysOnTop();
		}

		/// <summary>
		/// A left click opens the node's file; a right click selects the node and shows the tree
		/// context menu.
		/// </summary>
		private void helpTree_MouseUp(object sender, MouseEventArgs e)
		{
			Point clickPoint = new Point(e.X, e.Y);
			// The cast assumes every node in helpTree is a FlashTOCTreeNode.
			FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.GetNodeAt(clickPoint);
			if(node == null)
			{
				return;
			}
            
			if(e.Button == MouseButtons.Right)
			{
				// The menu is shown relative to the form, so the click point is converted from
				// tree coordinates to screen coordinates and then to form coordinates.
				Point screenPoint = helpTree.PointToScreen(clickPoint);
				Point pointToForm = this.PointToClient(screenPoint);
				// Selected first, because the context menu handlers act on SelectedNode.
				this.helpTree.SelectedNode = node;
				this.treeContextMenu.Show(this, pointToForm);
			}
			else
			{
				string fileName = node.HelpFileName;				
				if(fileName == null)
				{
					// Nodes without a file act as folders; a click toggles them only when
					// ToggleNodeOnSelect is set.
					if(node.Nodes.Count > 0 && this.settings.ToggleNodeOnSelect)
					{
						if(node.IsExpanded)
						{
							node.Collapse();
						}
						else
						{
							node.Expand();
						}
					}
					return;
				}
                
				string path = this.createHelpPath(node);
				if(path == null)
				{
					return;
				}

				Keys k = Control.ModifierKeys;
				// Shift opens the file with the shell, Ctrl opens it in a new tab, a plain click
				// reuses the current tab.
				if((k & Keys.Shift) == Keys.Shift)		
				{
					this.openUrlInShell(path);
					return;
				}

				// Example: Ctrl+click opens the page in a new tab; with both Shift and Ctrl held,
				// Shift wins and the shell opens it.
				bool openInNewTab = (k & Keys.Control) == Keys.Control;
				this.displayInBrowser(path, node.Text, openInNewTab);
			}
		}
        
		private void openNodeContext_Click(object sender, System.EventArgs e)
		{
			this.helpTree.SelectedNode.Expand();
		}

		private void openAllNodesContext_Click(object sender, System.EventArgs e)
		{
			this.helpTree.SelectedNode.ExpandAll();
		}

		/// <summary>
		/// Opens the preferences dialog on the current settings; a confirmed change comes back
		/// through OnSettingsUpdated.
		/// </summary>
		private void preferencesMenu_Click(object sender, System.EventArgs e)
		{
			PreferencesForm p = new PreferencesForm(this.settings);
			p.TopMost = true;
			p.Owner = this;
			p.OnSettingsUpdated+=new PreferencesForm.SettingsUpdatedEventHandler(preferences_OnSettingsUpdated);
			// Modal, so the main form waits until the dialog closes.
			p.ShowDialog();
		}

		private void preferences_OnSettingsUpdated(object sender, SettingsUpdatedEventArgs args)
		{
			this.updateSettings(args.Settings);
		}

		private void openAllNodesMenu_Click(object sender, System.EventArgs e)
		{
			this.helpTree.ExpandAll();
		}

		private void closeAllNodesMenu_Click(object sender, System.EventArgs e)
		{
			this.helpTree.CollapseAll();
		}

		private void viewOpenNodeMenuItem_Click(object sender, System.EventArgs e)
		{
			TreeNode node = this.helpTree.SelectedNode;
			node.Expand();
		}

		private void viewCloseNodeMenuItem_Click(object sender, System.EventArgs e)
		{
			this.helpTree.SelectedNode.Collapse();
		}

		private void viewOpenAllNodesHereMenuItem_Click(object sender, System.EventArgs e)
		{
			this.helpTree.SelectedNode.ExpandAll();
		}

		private void viewCloseAllNodesHereMenuItem_Click(object sender, System.EventArgs e)
		{
			// Collapse(false) also collapses every descendant, so the subtree reopens folded.
			this.helpTree.SelectedNode.Collapse(false);
		}

		private void closeNodeContext_Click(object sender, System.EventArgs e)
		{
			this.helpTree.SelectedNode.Collapse();
		}

		private void closeAllNodesContext_Click(object sender, System.EventArgs e)
		{
			// Same as the View menu item: the node and all its descendants are collapsed.
			this.helpTree.SelectedNode.Collapse(false);
		}

		private void copyNodeNameMenu_Click(object sender, System.EventArgs e)
		{
			copySelectedNodeNameToClipBoard();
		}

		private void copyNodeNameContext_Click(object sender, System.EventArgs e)
		{
			copySelectedNodeNameToClipBoard();
		}

		private void openInBrowserMenu_Click(object sender, System.EventArgs e)
		{
			this.openSelectedNodeInShell();
		}

		private void copyNodePathMenu_Click(object sender, System.EventArgs e)
		{
			copySelectedNodePathToClipBoard();
		}

		private void openInBrowserContext_Click(object sender, System.EventArgs e)
		{
			this.openSelectedNodeInShell();
		}

		private void copyNodePathContext_Click(object sender, System.EventArgs e)
		{
			copySelectedNodePathToClipBoard();
		}

		/// <summary>
		/// Sets the status bar help text for the highlighted menu item by comparing the sender with
		/// each known item; any other sender clears the text.
		/// </summary>
		private void menuSelected(object sender, System.EventArgs e)
		{
			if(sender == this.copyNodeNameMenu || sender == this.copyNodeNameContext)
			{
				this.infoStatusPanel.Text = "Copy the name of the node to the clipboard.";
			}
			else if(sender == this.copyNodePathMenu || sender == this.copyNodePathContext)
			{
				this.infoStatusPanel.Text = "Copy the path that the node represents to the clipboard.";
			}
			else if(sender == this.openInBrowserMenu || sender == this.openInBrowserContext)
			{
				this.infoStatusPanel.Text = "Open the path that the node represents in a browser or explorer.";
			}
			else if(sender == this.alwayOnTopMenu)
			{
				this.infoStatusPanel.Text = "Toggle whether the application is always the top-most window.";
			}
			else if(sender == this.openAllNodesMenu)
			{
				this.infoStatusPanel.Text = "Open all nodes in the help tree.";
			}
			else if(sender == this.closeAllNodesMenu)
			{
				this.infoStatusPanel.Text = "Close all nodes in the help tree.";
			}
			else if(sender == this.viewOpenNodeMenuItem || sender == this.openNodeContext)
			{
				this.infoStatusPanel.Text = "Open the selected node.";
			}
			else if(sender == this.viewCloseNodeMenuItem || sender == this.closeNodeContext)
			{
				this.infoStatusPanel.Text = "Close the selected node.";
			}
			else if(sender == this.viewOpenAllNodesHereMenuItem || sender == this.openAllNodesContext)
			{
				this.infoStatusPanel.Text = "Open all nodes under the selected node.";
			}
			else if(sender == this.viewCloseAllNodesHereMenuItem || sender == this.closeAllNodesContext)
			{
				this.infoStatusPanel.Text = "Close all nodes under the selected node.";
			}
			else if(sender == this.preferencesMenu)
			{
				this.infoStatusPanel.Text = "Open the preferences window.";
			}
			else if(sender == this.errorLogMenu)
			{
				this.infoStatusPanel.Text = "View the error log.";
			}
			else if(sender == this.findNodeMenu || sender == this.findNodeContext)
			{
				this.infoStatusPanel.Text = "Find a node under the currently selected node.";
			}
			else if(sender == this.findNextNodeMenu || sender == this.findNextNodeContext)
			{
				this.infoStatusPanel.Text = "Find the next node with the previous search term.";
			}
			else if(sender == this.openInNewTabContext || sender == this.openInNewTabMenu)
			{
				this.infoStatusPanel.Text = "Open the selected document in a new tab.";
			}
			else if(sender == this.closeBrowserTabContext)
			{
				this.infoStatusPanel.Text = "Close the tab.";
			}
			else if(sender == this.openInBrowserBrowserContext)
			{
				this.infoStatusPanel.Text = "Open the contents of the tab in a new browser.";
			}
			else if(sender == this.checkAllContext)
			{
				this.infoStatusPanel.Text = "Check all items.";
			}
			else if(sender == this.uncheckAllContext)
			{
				this.infoStatusPanel.Text = "Uncheck all items.";
			}
			else if(sender == this.startPageMenu)
			{
				this.infoStatusPanel.Text = "View the latest news and information.";
			}
			else if(sender == this.openLivedDocsCurrentContext)
			{
				this.infoStatusPanel.Text = "Open live docs for this entry in the current tab.";
			}
			else if(sender == this.openLivedDocsNewContext)
			{
				this.infoStatusPanel.Text = "Open live docs for this entry in a new tab.";
			}
			else if(sender == this.openLivedDocsBrowserContext)
			{
				this.infoStatusPanel.Text = "Open live docs for this entry in a new browser.";
			}
			else if(sender == this.printMenu)
			{
				this.infoStatusPanel.Text = "Print the current document.";
			}
			else if(sender == this.exitMenu)
			{
				this.infoStatusPanel.Text = "Exit the application.";
			}
			else if(sender == this.aboutMenu)
			{
				this.infoStatusPanel.Text = "View the about box.";
			}
			else if(sender == this.resourceManHomeMenu)
			{
				this.infoStatusPanel.Text = "Visit the application homepage.";
			}
			else if(sender == this.downloadThemesContext)
			{
				this.infoStatusPanel.Text = "Download new icon themes.";
			}
			else if(sender == this.downloadPluginsMenu)
			{
				this.infoStatusPanel.Text = "Download new search plugins.";
			}
			else if(sender == this.searchHelpContext)
			{
				this.infoStatusPanel.Text = "Search the help for the node name.";
			}
			else if(sender == this.searchPluginsContext)
			{
				this.infoStatusPanel.Text = "Search a plugin for the node name.";
			}
			else if(sender == this.browserBackMenu)
			{
				this.infoStatusPanel.Text = "Go to the previous page.";
			}
			else if(sender == this.browserForwardMenu)
			{
				this.infoStatusPanel.Text = "Go to the next page.";
			}
			else if(sender == this.browserStopMenu)
			{
				this.infoStatusPanel.Text = "Stop loading the current page.";
			}
			else if(sender == this.browserReloadMenu)
			{
				this.infoStatusPanel.Text = "Reload the current page.";
			}
			else
			{
				this.infoStatusPanel.Text = "";
			}
            
		}

		private void errorLogMenu_Click(object sender, System.EventArgs e)
		{
			this.showLogViewer();
		}

		/// <summary>
		/// Only shows the find window; the search runs when the window raises OnFindNode.
		/// </summary>
		private void findNodeMenu_Click(object sender, System.EventArgs e)
		{
			this.findPanel.Show();
		}

		private void findPanel_OnFindNode(object sender, FindNodeEventArgs e)
		{
			this.doNodeFind(e);
			// Remembered so F3 and the context menu can repeat the same find.
			this.lastFindArgs = e;
			this.findNextNodeMenu.Enabled = true;
			this.findNextNodeContext.Enabled = true;
		}

		/// <summary>
		/// Enabled only after a find has set lastFindArgs; it reuses that term and case flag.
		/// </summary>
		private void findNextNodeMenu_Click(object sender, System.EventArgs e)
		{
			this.doNodeFind(this.lastFindArgs);
		}

		private void openInNewTabContext_Click(object sender, System.EventArgs e)
		{
			FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.SelectedNode;
			this.openNodeInBrowser(node, true);
		}

		/// <summary>
		/// On a right click, finds the tab under the pointer and shows the tab context menu at that
		/// spot.
		/// </summary>
		private void browserTabControl_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				Point clickPoint = new Point(e.X, e.Y);
				Point screenPoint = browserTabControl.PointToScreen(clickPoint);
				Point pointToForm = this.PointToClient(screenPoint);
				int tabCount = browserTabControl.TabPages.Count;
				Rectangle bounds;
				// Close is offered only with two or more tabs, the same limit that
				// removeBrowserTab keeps.
				this.closeBrowserTabContext.Enabled = tabCount >= 2;
				// Reset before the search, so a click outside every tab leaves -1.
				this.lastBrowserTabIndex = -1;
				for(int i = 0; i < tabCount; i ++)
				{
					bounds = this.browserTabControl.GetTabRect(i);
					// Each tab rectangle is turned into screen coordinates and compared with the
					// click point; lastBrowserTabIndex stays -1 when no tab contains it.
					bounds = this.browserTabControl.RectangleToScreen(bounds);
					if(screenPoint.X > bounds.Left && screenPoint.X < bounds.Right && screenPoint.Y > bounds.Top && screenPoint.Y < bounds.Bottom)
					{
						this.lastBrowserTabIndex = i;
						break;
					}
				}
				this.browserTabContext.Show(this, pointToForm);
			}
		}

		/// <summary>
		/// Closes the tab found by the last right-click; removeBrowserTab ignores -1.
		/// </summary>
		private void closeBrowserTabContext_Click(object sender, System.EventArgs e)
		{
			this.removeBrowserTab(lastBrowserTabIndex);

		}

		/// <summary>
		/// Enter opens the selected node in the current tab.
		/// </summary>
		private void helpTree_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.SelectedNode;
				this.openNodeInBrowser(node, false);
			}
		}

		private void closeTabButton_Click(object sender, System.EventArgs e)
		{
			removeBrowserTab(browserTabControl.SelectedIndex);
		}

		/// <summary>
		/// Runs the selected plugin's web search for the term and opens the result where the radio
		/// buttons say.
		/// </summary>
		private void pluginSearchButton_Click(object sender, System.EventArgs e)
		{
			string term = this.searchTermCombo.Text;
			// Adds the term to the combo's history, limited to 10 entries.
			com.prirofen.mesh.utils.ComboBoxUtils.AddStringToCombo(searchTermCombo, term, 10);
			// The combo holds SearchPlugin objects added by loadSearchPlugins, and the button is
			// disabled when none loaded.
			com.prirofen.mesh.flash.help.search.SearchPlugin plugin = (com.prirofen.mesh.flash.help.search.SearchPlugin)searchTypeCombo.SelectedItem;
			// The plugin builds its search URI from InputValue.
			plugin.InputValue = term;

			string url = plugin.GetUri().ToString();
			string name = plugin.Name;

			// The current tab is the default when neither of the other radio buttons is checked.
			if(newTabRadio.Checked)
			{
				displayInBrowser(url, name + " Results", true);
			}
			else if(newBrowserRadio.Checked)
			{
				this.openUrlInShell(url);
			}
			else
			{
				this.displayInBrowser(url, name + " Results", false);
			}
		}

		/// <summary>
		/// Opens the right-clicked tab's current page in the system browser.
		/// </summary>
		private void openInBrowserBrowserContext_Click(object sender, System.EventArgs e)
		{
			// -1 (no tab under the click) is ignored, as in removeBrowserTab.
			if(this.lastBrowserTabIndex < 0)
			{
				return;
			}
			AxSHDocVw.AxWebBrowser browser = (AxSHDocVw.AxWebBrowser)this.browserTabControl.TabPages[this.lastBrowserTabIndex].Controls[0];
			// LocationURL is the address of the page that browser shows now.
			this.openUrlInShell(browser.LocationURL);
		}

		/// <summary>
		/// Enter in the term box runs the plugin search.
		/// </summary>
		private void searchTermCombo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.pluginSearchButton.PerformClick();
			}
		}

		/// <summary>
		/// Enter in the plugin list also runs the plugin search.
		/// </summary>
		private void searchTypeCombo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.pluginSearchButton.PerformClick();
			}
		}

		/// <summary>
		/// Searches each checked index for the term and lists the hits, with one root node per
		/// index that found something. Index names are matched to the checked filter texts by
		/// string equality.
		/// </summary>
		private void searchIndexButton_Click(object sender, System.EventArgs e)
		{
			string term = searchInputCombo.Text;
			// Records the term in the combo history, which keeps at most 10 entries.
			com.prirofen.mesh.utils.ComboBoxUtils.AddStringToCombo(searchInputCombo, term, 10);
			
			// Mono selects another old result while clearing; that selection opens nothing.
			this.searchResultsTree.AfterSelect -= this.searchResultsTree_AfterSelect;
			this.searchResultsTree.Nodes.Clear();
			this.searchResultsTree.AfterSelect += this.searchResultsTree_AfterSelect;
			
			// The enumerator covers every index; the checked filters are applied inside the loop.
			IDictionaryEnumerator e1 = this.searchIndexes.GetEnumerator();

            
			// At least one filter must be checked, or nothing could be searched.
			int checkedCount = this.searchFilterListBox.CheckedItems.Count;
			if(checkedCount < 1)
			{
				MessageBox.Show("You must select at least one help to search.", "Flash Help Panel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Copies the checked texts into an array for the name comparison below.
			string[] filterNames = new string[checkedCount];
			for(int i = 0; i < checkedCount; i++)
			{
				filterNames[i] = this.searchFilterListBox.CheckedItems[i].ToString();
			}

			this.progressBar.Visible = true;
			this.progressBar.Step = 1;
			this.progressBar.Value = 0;
			this.progressBar.Minimum = 0;
			// One step per index in the collection, but the maximum is only the checked count.
			// With unchecked indexes the bar hits its maximum early and further steps stay at the
			// maximum.
			this.progressBar.Maximum = checkedCount;
			this.Cursor = Cursors.WaitCursor;
			bool caseSensitive = this.matchCaseCheck.Checked;
			bool isRegex = this.regexSearchCheck.Checked;
			// Stored for browser_DocumentComplete, which highlights this term in pages opened from
			// the results.
			this.lastSearch = new SearchParams(term, caseSensitive, isRegex); 

			int resultCount = 0;
			try
			{
				while(e1.MoveNext())
				{
					bool hasFilter = false;
					com.prirofen.mesh.flash.help.search.FlashSearchIndex s = (com.prirofen.mesh.flash.help.search.FlashSearchIndex)e1.Value;
					foreach(string f in filterNames)
					{
						// An index is searched only if its Name equals a checked filter text.
						if(f.Equals(s.Name))
						{
							hasFilter = true;
							break;
						}
					}

					if(hasFilter)
					{
						this.infoStatusPanel.Text = "Searching " + s.Name;
						// Each call returns a root whose children are the hits; the UseEcmaRegex
						// setting is passed through with the other flags.
						FlashTOCTreeNode node = s.Search(term, caseSensitive, isRegex, this.settings.UseEcmaRegex);
						if(node.Nodes.Count > 0)
						{
							// Only direct children are counted. Example: two indexes with 3 and 5
							// hits give "Found: 8".
							resultCount += node.Nodes.Count;
							this.searchResultsTree.Nodes.Add(node);
						}
					}

					progressBar.PerformStep();
				}
				if(this.searchResultsTree.Nodes.Count < 1)
				{
					MessageBox.Show("No results searching for \"" + term + "\".", "Flash Help Panel", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				// On a search error, such as an invalid regular expression, the user is told, and
				// the label, expansion and selection below are skipped; the finally block still
				// resets the cursor and progress bar.
				MessageBox.Show("Error searching for \"" + term + "\".\n\n" + ex.Message, "Flash Help Panel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			finally
			{
				// Runs on success and on error alike, so the wait cursor and the progress bar are
				// reset either way.
				this.Cursor = Cursors.Default;
				this.progressBar.Visible = false;
				this.infoStatusPanel.Text = "";
			}

			this.resultsLabel.Text = "Found: " + resultCount;
			this.searchResultsTree.Focus();
			// Results are fully expanded, and searchResultsTree_BeforeCollapse keeps them that
			// way.
			this.searchResultsTree.ExpandAll();
			if(this.searchResultsTree.Nodes.Count > 0)
			{
				// Selecting the first result raises AfterSelect, which opens that node's page if
				// it has a file.
				this.searchResultsTree.SelectedNode = this.searchResultsTree.Nodes[0];
			}
		}

		/// <summary>
		/// Opens a selected result, in a new tab when Ctrl is held, and hooks term highlighting for
		/// the page when the setting is on.
		/// </summary>
		private void searchResultsTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			FlashTOCTreeNode node = (FlashTOCTreeNode)this.searchResultsTree.SelectedNode;
			if(node.HelpFileName == null)
			{
				return;
			}
			string path = this.createHelpPath(node);
			if(path == null)
			{
				return;
			}
			bool openInNewTab = (Control.ModifierKeys & Keys.Control) == Keys.Control;
			// displayInBrowser returns the browser that got the page, new or reused, so the
			// highlight handler goes on the right one.
			AxSHDocVw.AxWebBrowser browser = this.displayInBrowser(path, node.Text, openInNewTab);
			if(settings.HighlightSearchTerm)
			{
				// The highlight handler is added per opened page and removes itself after its
				// first run.
				browser.DocumentComplete+=new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(browser_DocumentComplete);
			}
		}

		/// <summary>
		/// Enter in the search box runs the index search.
		/// </summary>
		private void searchInputCombo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.searchIndexButton.PerformClick();
			}
		}

		/// <summary>
		/// Enter in the filter list also runs the index search.
		/// </summary>
		private void searchFilterListBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				this.searchIndexButton.PerformClick();
			}
		}

		/// <summary>
		/// On a right click, refreshes the check-all items and shows the filter context menu at the
		/// pointer.
		/// </summary>
		private void searchFilterListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				checkFilterControls();
				Point clickPoint = new Point(e.X, e.Y);
				Point screenPoint = this.searchFilterListBox.PointToScreen(clickPoint);
				Point pointToForm = this.PointToClient(screenPoint);
				this.searchFilterContext.Show(this, pointToForm);
			}
		}

		private void checkFilterControls()
		{
			TabPage currentTab = this.mainTabControl.SelectedTab;
			// True when the Search tab is selected.
			bool inBrowser = currentTab == this.searchTabPage;
			int checkedCount = this.searchFilterListBox.CheckedItems.Count;
			int totalCount = this.searchFilterListBox.Items.Count;
			// Check-all is offered only when something is unchecked, and uncheck-all only when
			// something is checked, both only on the Search tab.
			this.checkAllContext.Enabled = inBrowser && checkedCount < totalCount;
			this.uncheckAllContext.Enabled = inBrowser && checkedCount > 0;
		}
		/// <summary>
		/// Checks every filter and sets the two context items to match the new state.
		/// </summary>
		private void checkAllContext_Click(object sender, System.EventArgs e)
		{
			int count = this.searchFilterListBox.Items.Count;
			for(int i = 0; i < count; i ++)
			{
				this.searchFilterListBox.SetItemChecked(i, true);
			}
			this.uncheckAllContext.Enabled = true;
			this.checkAllContext.Enabled = false;
		}

		/// <summary>
		/// Unchecks every filter; a search then stops at the "select at least one" warning until a
		/// filter is checked again.
		/// </summary>
		private void uncheckAllContext_Click(object sender, System.EventArgs e)
		{
			int count = this.searchFilterListBox.Items.Count;
			for(int i = 0; i < count; i ++)
			{
				this.searchFilterListBox.SetItemChecked(i, false);
			}
			this.uncheckAllContext.Enabled = false;
			this.checkAllContext.Enabled = true;
		}

		/// <summary>
		/// Builds an online documentation URL from the node's file name and opens it in the current
		/// tab, in a new tab or in the shell, depending on which submenu item sent the event.
		/// </summary>
		private void openInLiveDocsContext_Activate(object sender, System.EventArgs e)
		{
			FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.SelectedNode;
			string liveDocsUrlBase = "http://livedocs.macromedia.com/flash/mx2004/main/wwhelp/wwhimpl/common/html/wwhelp.htm";
			string ldDictContext = "Flash_MX_2004_Documentation";
            
			// Lowercased so that the ".html" test and the URL use one spelling. Example:
			// "Array.html" becomes "array.htm".
			string fileNameBase = node.HelpFileName.ToLower();
			if(fileNameBase.EndsWith(".html"))
			{
				// Cuts ".html" to ".htm" by dropping the last character.
				fileNameBase = fileNameBase.Substring(0, fileNameBase.Length - 1);
			}

			// Example: the file "array.htm" is appended after the base address as
			// "?context=...&file=array.htm".
			string fileUrl = liveDocsUrlBase + "?context=" + ldDictContext + "&file=" + fileNameBase;
			if(sender == this.openLivedDocsCurrentContext)
			{
				this.displayInBrowser(fileUrl, "LD : " + node.Text, false);
			}
			else if(sender == this.openLivedDocsNewContext)
			{
				this.displayInBrowser(fileUrl, "LD : " + node.Text, true);
			}
			else
			{
				this.openUrlInShell(fileUrl);
			}
		}

		private void startPageMenu_Activate(object sender, System.EventArgs e)
		{
			this.displayInBrowser(latestNewsUrl, "Latest News", false);
		}

		/// <summary>
		/// Reads the args file after a second launch writes it and hands its text to the UI thread.
		/// </summary>
		private void fw_Changed(object sender, FileSystemEventArgs e)
		{
			// Gives the second launch time to finish writing the args file before it is read.
			System.Threading.Thread.Sleep(250);
			FileInfo fi = new FileInfo(e.FullPath);
			// The event can arrive after the file is gone; then nothing happens.
			if(!fi.Exists)
			{
				return;
			}

			StreamReader reader = null;
			try
			{
				reader = fi.OpenText();
				string args = reader.ReadToEnd();
            
				CommandLineEventArgs e1 = new CommandLineEventArgs(args);
				object[] invokeArgs = { this, e1 };
				// The watcher raises events on a pool thread, so the arguments are passed to the
				// UI thread.
				this.Invoke(new CommandLineEventHandler(OnCommandLineArgs), invokeArgs);
			}
			finally
			{
				// The reader is closed even when Invoke throws.
				if(reader != null)
				{
					reader.Close();
				}
			}

		}
        
		/// <summary>
		/// Runs on the UI thread through Invoke from fw_Changed.
		/// </summary>
		private void OnCommandLineArgs(object sender, object e)
		{
			CommandLineEventArgs e1 = (CommandLineEventArgs)e;
			// The same newline separator Main uses to join the arguments.
			string[] args = e1.Args.Split('\n');
			// Example: the text "-s\nArray" splits into "-s" and "Array", which
			// processCommandLineArgs turns into a search.
			this.processCommandLineArgs(args);
		}

		private void menuBar1_ExitMenuLoop(object sender, System.EventArgs e)
		{
			this.infoStatusPanel.Text = "";
			// Restores the TopMost setting that EnterMenuLoop turned off while a menu was open.
			this.TopMost = settings.TopMost;
		}

		private void menuBar1_EnterMenuLoop(object sender, System.EventArgs e)
		{
			// Only the window property is cleared here, not the setting, so the user's choice
			// survives the menu loop.
			this.TopMost = false;
		}
		/// <summary>
		/// Signature used with Invoke from fw_Changed to run OnCommandLineArgs on the UI thread.
		/// </summary>
		public delegate void CommandLineEventHandler(object sender, object args);

		/// <summary>
		/// Signature used with Invoke in SetSplashStatus to run SplashForm.SetStatus on the splash
		/// thread.
		/// </summary>
		public delegate void UpdateStatusEventHandler(object sender, object args);

		/// <summary>
		/// Command IDs passed to IOleCommandTarget.Exec with cmdGuid; Find = 1 opens the document's
		/// find dialog.
		/// </summary>
		private enum MiscCommandTarget
		{
			Find = 1,
			ViewSource = 2,
			Options = 3,
		}

		/// <summary>
		/// Returns the first browser control on the page, or null when the page holds none.
		/// </summary>
		private AxSHDocVw.AxWebBrowser getBrowserFromTab(TabPage tab)
		{
			int controlCount = tab.Controls.Count;
			object control;
			for(int i = 0; i < controlCount; i++)
			{
				control = tab.Controls[i];
				if(control is AxSHDocVw.AxWebBrowser)
				{
					return (AxSHDocVw.AxWebBrowser)control;
				}
			}
			return null;
		}

		private void searchResultsTree_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// we don't want to allow these items to colapse.
			e.Cancel = true;
		}

		/// <summary>
		/// Modal about box owned by the main form.
		/// </summary>
		private void aboutMenu_Activate(object sender, System.EventArgs e)
		{
			AboutPanel p = new AboutPanel();
			p.TopMost = true;
			p.Owner = this;
			p.ShowDialog();	
		}

		/// <summary>
		/// Shows the fatal dialog and exits for any exception that no handler caught, on whichever
		/// thread raised it.
		/// </summary>
		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			this.exitAfterError((Exception)e.ExceptionObject);
		}

		private void referenceTabMenu_Activate(object sender, System.EventArgs e)
		{
			this.setMainTab(this.referenceTab);
		}

		private void searchTabMenu_Activate(object sender, System.EventArgs e)
		{
			this.setMainTab(this.searchTabPage);
		}

		private void setMainTab(TabPage tab)
		{
			this.mainTabControl.SelectedTab = tab;
		}

		private void pluginsTabMenu_Activate(object sender, System.EventArgs e)
		{
			this.setMainTab(this.onlineSearchTab);
		}

		/// <summary>
		/// Enables menu items for the selected left tab and node. The item for the current tab is
		/// disabled, and the tree actions need the Reference tab. The popup handlers recompute some
		/// of these items when their menus open.
		/// </summary>
		private void checkItemState()
		{
			TabPage tab = this.mainTabControl.SelectedTab;
			bool reference = tab == this.referenceTab;
			bool search = (tab == this.searchTabPage);
			bool plugin = tab == this.onlineSearchTab;
			this.referenceTabMenu.Enabled = !reference;
			this.searchTabMenu.Enabled = !search;
			this.pluginsTabMenu.Enabled = !plugin;

			this.copyNodeNameMenu.Enabled = reference;
			this.copyNodePathMenu.Enabled = reference;
			// Find next needs both the Reference tab and an earlier find.
			this.findNextNodeMenu.Enabled = (reference && this.lastFindArgs != null);
			this.findNodeMenu.Enabled = reference;

			FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.SelectedNode;
			bool nullNode = node == null;
			// A file node has a HelpFileName; folders and book roots have none.
			bool fileNode = !nullNode && node.HelpFileName != null;
			// Open in new tab needs the Reference tab, a selected node and a node with a file.
			this.openInNewTabMenu.Enabled = reference && !nullNode && fileNode;
			this.openInBrowserMenu.Enabled = reference && !nullNode;

			this.openAllNodesMenu.Enabled = reference;
			this.closeAllNodesMenu.Enabled = reference;
			this.viewCloseAllNodesHereMenuItem.Enabled = reference && !nullNode;
			this.viewCloseNodeMenuItem.Enabled = reference;
			this.viewOpenAllNodesHereMenuItem.Enabled = reference && !nullNode;
			this.viewOpenNodeMenuItem.Enabled = reference;
			this.checkFilterControls();
		}

		/// <summary>
		/// Recomputes the Edit menu items as the menu opens, from the selected tab, the node and
		/// the browser document.
		/// </summary>
		private void editMenu_Popup(object sender, MenuPopupEventArgs e)
		{
			FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.SelectedNode;
			bool onReferenceTab = this.mainTabControl.SelectedTab == this.referenceTab;
			bool nullNode = node == null;
			bool fileNode = !nullNode && node.HelpFileName != null;
			AxSHDocVw.AxWebBrowser browser = this.getBrowserFromTab(this.browserTabControl.SelectedTab);
            
			// Find in the document needs a loaded document in the selected browser tab.
			this.findInDocMenu.Enabled = browser.Document != null;
			this.copyNodeNameMenu.Enabled = onReferenceTab && !nullNode;
			this.copyNodePathMenu.Enabled = onReferenceTab && !nullNode;
			this.findNextNodeMenu.Enabled = !nullNode && onReferenceTab && lastFindArgs != null;
			this.findNodeMenu.Enabled = !nullNode && onReferenceTab;
			this.openInNewTabMenu.Enabled = onReferenceTab && !nullNode && fileNode;
			this.openInBrowserMenu.Enabled = onReferenceTab && !nullNode;
		}

		/// <summary>
		/// Recomputes the View items as the menu opens. Open and close apply only to nodes with
		/// children, and each is offered only in the state it would change.
		/// </summary>
		private void viewMenu_Popup(object sender, MenuPopupEventArgs e)
		{
			TreeNode node = this.helpTree.SelectedNode;
			bool onReferenceTab = this.mainTabControl.SelectedTab == this.referenceTab;
			bool nullNode = node == null;
			bool childNodes = !nullNode && node.Nodes.Count > 0;

			this.openAllNodesMenu.Enabled = onReferenceTab;
			this.closeAllNodesMenu.Enabled = onReferenceTab;
			this.viewCloseAllNodesHereMenuItem.Enabled = !nullNode && onReferenceTab && childNodes;
			// Example: an expanded node with children enables Close Node and disables Open Node.
			this.viewCloseNodeMenuItem.Enabled = !nullNode && onReferenceTab && childNodes && node.IsExpanded;
			this.viewOpenAllNodesHereMenuItem.Enabled = !nullNode && onReferenceTab && childNodes;
			this.viewOpenNodeMenuItem.Enabled = onReferenceTab && !nullNode && childNodes && !node.IsExpanded;
		}

		/// <summary>
		/// Sets the context items for the selected node, which helpTree_MouseUp has just set to the
		/// clicked node.
		/// </summary>
		private void treeContextMenu_BeforePopup(object sender, MenuPopupEventArgs e)
		{
			FlashTOCTreeNode node = (FlashTOCTreeNode)this.helpTree.SelectedNode;
			bool nullNode = node == null;
			bool childNodes = node.Nodes.Count > 0;
			bool fileNode = node.HelpFileName != null;

			this.copyNodeNameContext.Enabled = !nullNode;
			this.copyNodePathContext.Enabled = !nullNode;
			this.findNextNodeContext.Enabled = !nullNode && lastFindArgs != null;
			this.findNodeContext.Enabled = !nullNode;
			this.closeNodeContext.Enabled = !nullNode && childNodes && node.IsExpanded;
			this.closeAllNodesContext.Enabled = !nullNode && childNodes;
			this.openAllNodesContext.Enabled = !nullNode && childNodes;
			this.openNodeContext.Enabled = !nullNode && childNodes && !node.IsExpanded;
			this.openInNewTabContext.Enabled = fileNode;
			this.openInBrowserContext.Enabled = !nullNode;

			// Livedocs is offered only for file nodes whose tree path contains "ActionScript
			// Dictionary".
			bool liveDocEntity = node.FullPath.IndexOf("ActionScript Dictionary") > -1;
			this.livedocsContext.Enabled = fileNode && liveDocEntity;
		}

		/// <summary>
		/// FullPath joins captions with the tree's path separator, a backslash by default. Example:
		/// "Manuals\Guide\Intro" gives "Manuals".
		/// </summary>
		private string getRootNodeName(TreeNode node)
		{
			return node.FullPath.Split('\\')[0];
		}

		/// <summary>
		/// Switching left tabs expands a collapsed panel and then refreshes the menu state.
		/// </summary>
		private void mainTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.toggleMainTabState(false);
			this.checkItemState();
		}

		private void exitMenu_Activate(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void resourceManHomeMenu_Activate(object sender, System.EventArgs e)
		{
			this.openUrlInShell(homeUrl);
		}

		/// <summary>
		/// Collapses the left panel to a 25 pixel strip or expands it to the saved width. Example:
		/// at 275 pixels, collapsing saves 275 and sets 25, and expanding sets 275 again.
		/// </summary>
		private void toggleMainTabState(bool collapse)
		{
			// Nothing to do when the splitter is already in the wanted state; this keeps the saved
			// open width from being overwritten.
			if(collapse == splitter1.Collapsed)
			{
				return;
			}
			int width;
			if(!collapse)
			{
				width = splitterOpenWidth;
			}
			else
			{
				// Saves the current width before collapsing to the 25 pixel strip, so expanding
				// restores it.
				splitterOpenWidth = this.mainTabControl.Width;
				width = 25;
			}
			this.mainTabControl.Width = width;
			splitter1.Collapsed = collapse;
		}

		/// <summary>
		/// Copies the selected node's caption into the index search box and runs the search.
		/// </summary>
		private void searchHelpContext_Activate(object sender, System.EventArgs e)
		{
			TreeNode node = this.helpTree.SelectedNode;
			if(node == null)
			{
				return;
			}
			this.mainTabControl.SelectedTab = this.searchTabPage;
			this.searchInputCombo.Text = node.Text;
			this.searchIndexButton.PerformClick();
		}

		private void downloadThemesContext_Activate(object sender, System.EventArgs e)
		{
			openUrlInShell("http://www.helpapp.example/files/helpapp/themes_redirect.cfm");
		}

		private void downloadPluginsMenu_Activate(object sender, System.EventArgs e)
		{
			openUrlInShell("http://www.helpapp.example/files/helpapp/plugins_redirect.cfm");
		}

		/// <summary>
		/// The state follows the actual width after a drag. Example: a 28 pixel panel counts as
		/// collapsed, and a 30 pixel one does not.
		/// </summary>
		private void splitter1_MouseLeave(object sender, System.EventArgs e)
		{
			// A panel dragged under 30 pixels is treated as collapsed.
			splitter1.Collapsed = this.mainTabControl.Width < 30;
		}

		/// <summary>
		/// A click switches the panel between collapsed and expanded.
		/// </summary>
		private void splitter1_Click(object sender, System.EventArgs e)
		{
			this.toggleMainTabState();
		}

		/// <summary>
		/// Opens the find dialog of the page in the selected tab by sending the Find command to its
		/// document as an OLE command target.
		/// </summary>
		private void findInDocMenu_Activate(object sender, System.EventArgs e)
		{
			AxSHDocVw.AxWebBrowser browser = this.getBrowserFromTab(this.browserTabControl.SelectedTab);
			IOleCommandTarget control;
			// The same object is passed as both the input and the output argument.
			object val = new object();
			control = (IOleCommandTarget)browser.Document;
			// Sends command id 1 from MiscCommandTarget in the cmdGuid group, with 0 for the
			// default execution option.
			control.Exec(ref cmdGuid, (uint)MiscCommandTarget.Find, 0, ref val, ref val);
		}

		/// <summary>
		/// Print is enabled only when the selected tab's browser has a document.
		/// </summary>
		private void fileMenuBar_BeforePopup(object sender, MenuPopupEventArgs e)
		{
			AxSHDocVw.AxWebBrowser browser = this.getBrowserFromTab(this.browserTabControl.SelectedTab);
			this.printMenu.Enabled = browser.Document != null;
		}

		private void printMenu_Activate(object sender, System.EventArgs e)
		{
			AxSHDocVw.AxWebBrowser browser = this.getBrowserFromTab(this.browserTabControl.SelectedTab);
            
			if(browser.Document == null)
			{
				return;
			}

			object empty = null;

			// PROMPTUSER shows the print dialog before printing.
			browser.ExecWB(SHDocVw.OLECMDID.OLECMDID_PRINT, SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref empty, ref empty);
		}

		private void collapseSplitterContext_Activate(object sender, System.EventArgs e)
		{
			this.toggleMainTabState(true);
		}

		private void expandSplitterContext_Activate(object sender, System.EventArgs e)
		{
			this.toggleMainTabState(false);
		}

		/// <summary>
		/// On a right click, enables the one splitter item that would change its state and shows
		/// the menu at the pointer.
		/// </summary>
		private void splitter1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				Point clickPoint = new Point(e.X, e.Y);
				Point screenPoint = this.splitter1.PointToScreen(clickPoint);
				Point pointToForm = this.PointToClient(screenPoint);
				this.expandSplitterContext.Enabled = splitter1.Collapsed;
				this.collapseSplitterContext.Enabled = !splitter1.Collapsed;
				this.splitterContext.Show(this, pointToForm);
			}
		}

		/// <summary>
		/// Switches the panel to the opposite of its current state.
		/// </summary>
		private void toggleMainTabState()
		{
			this.toggleMainTabState(!this.splitter1.Collapsed);
		}

		/// <summary>
		/// Searches the plugin named by the clicked submenu item for the selected node's caption
		/// and shows the Plugins tab.
		/// </summary>
		private void pluginSearchContext_Activate(object sender, System.EventArgs e)
		{
			TreeNode node = this.helpTree.SelectedNode;
			if(node == null)
			{
				return;
			}
			string text = ((MenuButtonItem)sender).Text;
			// Finds the plugin by its menu text; if it is no longer in the combo, nothing happens.
			int index = com.prirofen.mesh.utils.ComboBoxUtils.ContainsString(this.searchTypeCombo, text);
			if(index < 0 )
			{
				return;
			}
			this.mainTabControl.SelectedTab = this.onlineSearchTab;
			this.searchTermCombo.Text = node.Text;
			// The plugin is selected before the click, so the search uses it.
			this.searchTypeCombo.SelectedIndex = index;
			this.pluginSearchButton.PerformClick();
		}

		/// <summary>
		/// Moves the selected tab's browser back one page; failures are ignored.
		/// </summary>
		private void browserBackMenu_Activate(object sender, System.EventArgs e)
		{
			AxSHDocVw.AxWebBrowser browser = this.getBrowserFromTab(this.browserTabControl.SelectedTab);
			try
			{
				browser.GoBack();
			}
			catch
			{
				// sometimes allows a cast error of axhost to happen, have not resolved the symptoms.
			}
		}

		/// <summary>
		/// Moves the selected tab's browser forward one page; failures are ignored.
		/// </summary>
		private void browserForwardMenu_Activate(object sender, System.EventArgs e)
		{
			AxSHDocVw.AxWebBrowser browser = this.getBrowserFromTab(this.browserTabControl.SelectedTab);
			try
			{
				browser.GoForward();
			}
			catch
			{
				// sometimes allows a cast error of axhost to happen, have not resolved the symptoms.
			}
		}

		/// <summary>
		/// Stops loading in the selected tab's browser.
		/// </summary>
		private void browserStopMenu_Activate(object sender, System.EventArgs e)
		{
			AxSHDocVw.AxWebBrowser browser = this.getBrowserFromTab(this.browserTabControl.SelectedTab);
			try
			{
				browser.Stop();
			}
			catch
			{
				// sometimes allows a cast error of axhost to happen, have not resolved the symptoms.
			}
		}

		private void browserReloadMenu_Activate(object sender, System.EventArgs e)
		{
			AxSHDocVw.AxWebBrowser browser = this.getBrowserFromTab(this.browserTabControl.SelectedTab);
			try
			{
				// The value 3 asks Refresh2 for a full reload that skips the cache.
				object _ref = 3;
				browser.Refresh2(ref _ref);
			}
			catch
			{
				// sometimes allows a cast error of axhost to happen, have not resolved the symptoms.
			}
		}

		/// <summary>
		/// Closes the selected tab; the last remaining tab stays.
		/// </summary>
		private void closeTabMenu_Activate(object sender, System.EventArgs e)
		{
			this.removeBrowserTab(this.browserTabControl.SelectedIndex);
		}

		/// <summary>
		/// Highlights the last search term in the page once it finishes loading, by rewriting the
		/// body's HTML.
		/// </summary>
		private void browser_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			if(this.lastSearch == null || this.lastSearch.SearchTerm == null)
			{
				return;
			}
			AxSHDocVw.AxWebBrowser browser = (AxSHDocVw.AxWebBrowser)sender;
			// The document is used through its MSHTML interface to reach the body.
			mshtml.IHTMLDocument2 doc = (mshtml.IHTMLDocument2)browser.Document;
			string html = doc.body.innerHTML;
			string match = this.lastSearch.SearchTerm;
			// A plain term is escaped so its characters match literally inside the regex.
			if(!this.lastSearch.IsRegex)
			{
				// Example: the term "a.b" becomes "a\.b", so the dot no longer matches any
				// character.
				match = System.Text.RegularExpressions.Regex.Escape(match);
			} 
			// Case-insensitive unless Match Case was checked for that search.
			System.Text.RegularExpressions.RegexOptions opts =  this.lastSearch.MatchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase;
			// Matches are wrapped in a colored span across the body's raw innerHTML, but not inside
			// a tag (no ">" follows before the next "<") or an entity. Example: a term "b" with
			// color "#ebff40" turns "abc" into "a<span ...>b</span>c".
			string replaceResult = System.Text.RegularExpressions.Regex.Replace(html, "(?<!&[#\\w]*)(?<MATCH>(" + match  + "))(?![^<>]*>)", "<span  style=\"background-color: "+ this.settings.SearchTermHighlightColor +"\">${MATCH}</span>", opts);
			// Assigning innerHTML makes the browser reparse the body with the spans inserted.
			doc.body.innerHTML = replaceResult;
			// Unhooks after the first completed document, so later navigations in this tab are not
			// highlighted.
			browser.DocumentComplete-=new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(browser_DocumentComplete);
		}

		/// <summary>
		/// Refreshes the menu states for the new selection.
		/// </summary>
		private void helpTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			checkItemState();
		}

		/// <summary>
		/// Shows the start URL from settings in the current tab, as at startup.
		/// </summary>
		private void homePageMenu_Activate(object sender, EventArgs e)
		{
			this.displayInBrowser(this.settings.StartURL, "Home Page", false);
		}

	}
}
