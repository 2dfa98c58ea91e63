/*
 * Holds the help viewer's user options and serializes them with XmlSerializer: most values become
 * XML attributes, the help paths and search terms become arrays of child elements, and
 * SettingsChanged and HelpPathCount are left out. Most setters raise a private dirty flag, and the
 * setters for reference types ignore null so the previous value stays. A caller saves the object
 * while SettingsChanged is true and then calls Saved() to clear the flag. Both constructors assign
 * through setters, so a new or copied instance already reports a change.
 */
using System;
using System.Xml.Serialization;

namespace com.prirofen.mesh.flash.help
{	
	public class ApplicationSettings
	{
		/// <summary>
		/// Dirty flag raised by most setters and cleared only by Saved(); the ClearLogOnStart
		/// setter leaves it as it is.
		/// </summary>
		private bool settingsChanged;
		private string startURL;
		private string theme;
		private bool topMost;
		private string flashHelpDirPath;
		private string flashHowtoDirPath;
		private string userHelpDirPath;
		private HelpPath[] helpPaths;
		private bool showFlashHelpBooks;
		private bool showFlashHowtoBooks;
		private bool showUserHelpBooks;
		private bool singleClickToggle;
		private bool openTabsInBackground;
		/// <summary>
		/// Starts at -1; the SearchFilterCheckedIndex setter accepts -1 and higher and drops
		/// anything lower.
		/// </summary>
		private int lastSearchFilterCheckedIndex = -1;
		private bool useEcmaRegex;
		/// <summary>
		/// Nothing in this class limits SearchTermList to this count; the array is stored at
		/// whatever length it is given.
		/// </summary>
		public const int MAX_SEARCH_TERM_ITEMS = 25;
		private string[] searchTermList;
		private string searchTermHighlightColor;
		private bool highlightSearchTerm;
		private bool clearLogOnStart;
		private string version;
		private string language;

		/// <summary>
		/// StartURL, Theme, TopMost and HighlightSearchTerm are set through their properties, so
		/// SettingsChanged is true after construction. The fields assigned directly raise nothing.
		/// The help directory paths, HelpPaths, language and version stay null.
		/// </summary>
		public ApplicationSettings()
		{
			this.StartURL = "http://www.helpapp.example/files/helpapp/home_redirect.cfm";
			this.Theme = "base";
			this.TopMost = false;
			this.useEcmaRegex = false;
			this.showFlashHelpBooks = true;
			this.showFlashHowtoBooks = true;
			this.showUserHelpBooks = true;
			this.singleClickToggle = false;
			this.openTabsInBackground = false;
			this.searchTermList = new string[0];
			this.searchTermHighlightColor = "#ebff40";
			this.HighlightSearchTerm = true;
			this.clearLogOnStart = false;
		}

		/// <summary>
		/// Version is not copied. The HelpPaths and SearchTermList arrays are assigned by
		/// reference, so changing an element through either instance changes both; assign a new
		/// array to keep them apart.
		/// </summary>
		public ApplicationSettings(ApplicationSettings s)
		{
			this.StartURL = s.StartURL;
			this.Theme = s.Theme;
			this.TopMost = s.TopMost;
			this.UseEcmaRegex = s.UseEcmaRegex;
			this.flashHelpDirPath = s.FlashHelpDirPath;
			this.flashHowtoDirPath = s.FlashHowtoDirPath;
			this.userHelpDirPath = s.UserHelpDirPath;
			this.helpPaths = s.HelpPaths;
			this.showFlashHelpBooks = s.ShowFlashHelpBooks;
			this.showFlashHowtoBooks = s.ShowFlashHowtoBooks;
			this.showUserHelpBooks = s.ShowUserHelpBooks;
			this.singleClickToggle = s.ToggleNodeOnSelect;
			this.openTabsInBackground = s.openTabsInBackground;
			this.SearchFilterCheckedIndex = s.SearchFilterCheckedIndex;
			this.searchTermList = s.SearchTermList;
			this.searchTermHighlightColor = s.SearchTermHighlightColor;
			this.HighlightSearchTerm = s.HighlightSearchTerm;
			this.clearLogOnStart = s.clearLogOnStart;
			this.language = s.Language;
		}

		[XmlAttribute("highlightSearchTerm")]
		public bool HighlightSearchTerm
		{
			get
			{
				return this.highlightSearchTerm;
			}
			set
			{
				this.highlightSearchTerm = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("language")]
		public string Language
		{
			get
			{
				return this.language;
			}
			set
			{
				// Null is ignored without touching the dirty flag, so the earlier value stays; the
				// other string and array setters below follow the same rule.
				if(value == null)
				{
					return;
				}
				this.language = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("clearLogOnStart")]
		public bool ClearLogOnStart
		{
			get
			{
				return this.clearLogOnStart;
			}
			set
			{
				this.clearLogOnStart = value;
			}
		}

		[XmlAttribute("useEcmaRegex")]
		public bool UseEcmaRegex
		{
			get
			{
				return this.useEcmaRegex;
			}
			set
			{
				this.useEcmaRegex = value;
				this.settingsChanged = true;
			}
		}

		[XmlArrayItem(typeof(string))]
		public string[] SearchTermList
		{
			get
			{
				return this.searchTermList;
			}
			set
			{
				if(value == null)
				{
					return;
				}
				this.searchTermList = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("searchTermHighlightColor")]
		public string SearchTermHighlightColor
		{
			get
			{
				return this.searchTermHighlightColor;
			}
			set
			{
				if(value == null)
				{
					return;
				}
				this.searchTermHighlightColor = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("searchFilterCheckedIndex")]
		public int SearchFilterCheckedIndex
		{
			get
			{
				return this.lastSearchFilterCheckedIndex;
			}
			set
			{
				// Example: -1 or 3 is stored and raises the flag, while -2 leaves both the index
				// and the flag unchanged. No upper bound is checked.
				if(value < -1)
				{
					return;
				}
				this.lastSearchFilterCheckedIndex = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("topMost")]
		public bool TopMost
		{
			get
			{
				return this.topMost;
			}
			set
			{
				this.topMost = value;
				this.settingsChanged = true;
			}
		}

		/// <summary>
		/// The serialized name and the property name differ from the backing field
		/// singleClickToggle.
		/// </summary>
		[XmlAttribute("toggleNodeOnSelect")]
		public bool ToggleNodeOnSelect
		{
			get
			{
				return this.singleClickToggle;
			}
			set
			{
				this.singleClickToggle = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("showFlashHelpBooks")]
		public bool ShowFlashHelpBooks
		{
			get
			{
				return this.showFlashHelpBooks;
			}
			set
			{
				this.showFlashHelpBooks = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("showFlashHowtoBooks")]
		public bool ShowFlashHowtoBooks
		{
			get
			{
				return this.showFlashHowtoBooks;
			}
			set
			{
				this.showFlashHowtoBooks = value;
				this.settingsChanged = true;
			}
		}

		/// <summary>
		/// The XML attribute name differs from the property name. Saved files use this attribute,
		/// so renaming it would make stored values load as the constructor's default of true.
		/// </summary>
		[XmlAttribute("showUserFlashHelpBooks")]
		public bool ShowUserHelpBooks
		{
			get
			{
				return this.showUserHelpBooks;
			}
			set
			{
				this.showUserHelpBooks = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("openTabsInBackground")]
		public bool OpenTabsInBackground
		{
			get
			{
				return this.openTabsInBackground;
			}
			set
			{
				this.openTabsInBackground = value;
				this.settingsChanged = true;
			}
		}
		
		[XmlAttribute("startURL")]
		public string StartURL
		{
			get
			{
				return this.startURL;
			}
			set
			{
				if(value==null)
				{
					return;
				}
				this.startURL = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("theme")]
		public string Theme
		{
			get
			{
				return this.theme;
			}
			set
			{
				if(value == null)
				{
					return;
				}
				this.theme = value;
				this.settingsChanged = true;
			}
		}

		[XmlAttribute("flashHelpDirectory")]
		public string FlashHelpDirPath
		{
			get
			{
				return this.flashHelpDirPath;
			}
			set
			{
				if(value == null)
				{
					return;
				}
				this.flashHelpDirPath = value;
				this.settingsChanged = true;
			}
		}
		
		[XmlAttribute("flashHowtoDirectory")]
		public string FlashHowtoDirPath
		{
			get
			{
				return this.flashHowtoDirPath;
			}
			set
			{
				if(value == null)
				{
					return;
				}
				this.flashHowtoDirPath = value;
				this.settingsChanged = true;
			}
		}
		
		[XmlAttribute("userHelpDirectory")]
		public string UserHelpDirPath
		{
			get
			{
				return this.userHelpDirPath;
			}
			set
			{
				if(value == null)
				{
					return;
				}
				this.userHelpDirPath = value;
				this.settingsChanged = true;
			}
		}

		/// <summary>
		/// Call after persisting; the next setter that raises the flag makes SettingsChanged true
		/// again.
		/// </summary>
		public void Saved()
		{
			this.settingsChanged = false;
		}

		[XmlIgnore()]
		public bool SettingsChanged
		{
			get
			{
				return this.settingsChanged;
			}
		}

		[XmlIgnore()]
		public int HelpPathCount
		{
			get
			{
				// A null array counts as empty, so callers can loop up to this count without
				// checking for null.
				if(this.helpPaths == null)
				{
					return 0;
				}

				return this.helpPaths.Length;
			}
		}

		[XmlArrayItem(typeof(HelpPath))]
		public HelpPath[] HelpPaths
		{
			get
			{
				return this.helpPaths;
			}
			set
			{
				if(value == null)
				{
					return;
				}
				this.helpPaths = value;
				this.settingsChanged = true;
			}
		}

		/// <summary>
		/// Both constructors leave version null, so it stays null until a value is assigned or read
		/// from XML.
		/// </summary>
		[XmlAttribute("version")]
		public string Version
		{
			get
			{
				return version;
			}
			set
			{
				if(value != null)
				{
					this.version = value;
					this.settingsChanged = true;
				}
			}
		}
	}
}
