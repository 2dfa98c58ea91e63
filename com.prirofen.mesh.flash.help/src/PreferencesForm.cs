/*
 * Shows an editor for an ApplicationSettings instance. The constructor copies each setting into a
 * control, Load adds the themes found on disk, and most change handlers do nothing but enable OK.
 * Nothing is written to the settings object until OK, which parses the start URL, writes every
 * control back, rebuilds HelpPaths from the list in its displayed order and raises
 * OnSettingsUpdated. The help list holds its own HelpPath objects. Add, Edit, Delete and the name
 * field change those objects, and helpPathExists and isValidHelpXml reject duplicate or
 * unrecognised files first. The inited flag and the closing OK disable in the constructor stop
 * setup code from enabling OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Xml;

namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// Modal preferences dialog that edits the ApplicationSettings instance it is given. On OK it
	/// writes the control values back into that instance and raises OnSettingsUpdated.
	/// </summary>
	public class PreferencesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl preferencesTab;
		private System.Windows.Forms.TabPage generalPrefsTab;
		private System.Windows.Forms.CheckBox openTabsInBackGroundCheck;
		private System.Windows.Forms.CheckBox ecmaSearchCheck;
		/// <summary>
		/// The instance being edited. The constructor and loadThemes read it, and OK writes into it
		/// directly, so the caller sees the changes in its own object.
		/// </summary>
		private ApplicationSettings settings; 
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabPage themesTab;
		private System.Windows.Forms.ComboBox themesCombo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.LinkLabel authorLabel;
		private System.Windows.Forms.TextBox descriptionField;
		/// <summary>
		/// False until PreferencesForm_Load has finished loading themes.
		/// themesCombo_SelectedIndexChanged checks it before enabling OK.
		/// </summary>
		private bool inited = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Raised once per successful OK, after every value has been written into settings. Cancel
		/// and a rejected start URL never raise it.
		/// </summary>
		public event SettingsUpdatedEventHandler OnSettingsUpdated;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox startPageText;
		/// <summary>
		/// Holds preset start pages. menuPictBox_MouseDown opens it, and each item writes into
		/// startPageText, whose TextChanged handler then enables OK.
		/// </summary>
		private System.Windows.Forms.ContextMenu startUrlContext;
		private System.Windows.Forms.MenuItem mxnaMenuItem;
		private System.Windows.Forms.MenuItem fullAsAGoogMenuItem;
		private System.Windows.Forms.CheckBox clearLogCheck;
		private System.Windows.Forms.MenuItem blankMenuItem;
		private System.Windows.Forms.MenuItem separatorMenuItem;
		private System.Windows.Forms.PictureBox menuPictBox;
		/// <summary>
		/// Set only in the constructor while the arrow image for menuPictBox is loaded.
		/// </summary>
		private System.Reflection.Assembly _assembly;
		private System.IO.Stream _imageStream;
		private System.Windows.Forms.TabPage helpPathPrefsTab;
		private System.Windows.Forms.Button addHelpButton;
		private System.Windows.Forms.Button edithelpButton;
		private System.Windows.Forms.ListBox helpPathListBox;
		private System.Windows.Forms.Label helpPathLabel;
		private System.Windows.Forms.Button deleteHelpButton;
		private System.Windows.Forms.CheckBox toggleOnSelectCheck;
		private System.Windows.Forms.OpenFileDialog openHelpFileDialog;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox helpPathNameField;
		private System.Windows.Forms.CheckBox showFlashHowtoBooksCheck;
		private System.Windows.Forms.CheckBox showFlashHelpBooksCheck;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox highlightSearchCheck;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button highlightColorButton;
		private System.Windows.Forms.ColorDialog highlightColorDialog;
		private System.Windows.Forms.CheckBox showExtensionBooksCheck;
		/// <summary>
		/// No try guards these reads, so settings must be non-null and its colour string must be
		/// one that ColorTranslator.FromHtml accepts.
		/// </summary>
		public PreferencesForm(ApplicationSettings settings)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// One file per add or edit. The filter offers XML files first, then all files.
			this.openHelpFileDialog.Multiselect = false;
			this.openHelpFileDialog.Filter = "*.xml|*.xml|*.*|*.*";
			this.settings = settings;
			this.ecmaSearchCheck.Checked =  this.settings.UseEcmaRegex;
			this.openTabsInBackGroundCheck.Checked = this.settings.OpenTabsInBackground;
			this.clearLogCheck.Checked = this.settings.ClearLogOnStart;
			this.toggleOnSelectCheck.Checked = this.settings.ToggleNodeOnSelect;
			this.showFlashHelpBooksCheck.Checked = this.settings.ShowFlashHelpBooks;
			this.showFlashHowtoBooksCheck.Checked = this.settings.ShowFlashHowtoBooks;
			this.highlightSearchCheck.Checked = this.settings.HighlightSearchTerm;
			this.showExtensionBooksCheck.Checked = this.settings.ShowUserHelpBooks;
			// The stored colour is an HTML colour string. It is written back with ToHtml on OK.
			this.highlightColorButton.BackColor =  ColorTranslator.FromHtml(this.settings.SearchTermHighlightColor);
			// The colour can only be picked while highlighting is on.
			// highlightSearchCheck_CheckedChanged keeps the two in step.
			this.highlightColorButton.Enabled = this.highlightSearchCheck.Checked;
			this.startPageText.Text = settings.StartURL; 
			HelpPath[] helpPaths = settings.HelpPaths;
			// A null HelpPaths array leaves the list empty, the same as an empty array.
			if (helpPaths != null)
			{
				foreach(HelpPath helpPath in helpPaths)
				{
					// The list holds new HelpPath objects. Renaming or re-pointing an entry
					// changes these, not the objects from settings, which are only replaced when
					// OK assigns a new array.
					this.helpPathListBox.Items.Add(new HelpPath(helpPath.Path, helpPath.Name));
				}
			}
			// If the arrow image resource is missing or unreadable, the picture box stays empty
			// and the dialog still works.
			try
			{
				_assembly = System.Reflection.Assembly.GetExecutingAssembly();
				// GetManifestResourceStream returns null when no resource has this name, and the
				// Bitmap constructor then throws into the empty catch below.
				_imageStream = _assembly.GetManifestResourceStream("com.prirofen.mesh.flash.help.arrow.bmp");
				Bitmap image = new Bitmap(_imageStream);
				// Pixels of this colour in the bitmap become transparent.
				image.MakeTransparent(ColorTranslator.FromHtml("#800000"));
				this.menuPictBox.Image = image;
			}
			catch{}
			// Selecting the first entry fires helpPathListBox_SelectedIndexChanged. That handler
			// enables Edit, Delete and the name field and fills the path label and name.
			if(this.helpPathListBox.Items.Count > 0)
			{
				this.helpPathListBox.SelectedIndex = 0;
			}
			// Setting Checked, BackColor and Text above fires the change handlers, and each of
			// them enables OK. OK is disabled here so that it only lights up after a real user
			// edit.
			this.okButton.Enabled = false;
			this.TopMost = true;
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.preferencesTab = new System.Windows.Forms.TabControl();
			this.generalPrefsTab = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ecmaSearchCheck = new System.Windows.Forms.CheckBox();
			this.highlightSearchCheck = new System.Windows.Forms.CheckBox();
			this.highlightColorButton = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.toggleOnSelectCheck = new System.Windows.Forms.CheckBox();
			this.menuPictBox = new System.Windows.Forms.PictureBox();
			this.clearLogCheck = new System.Windows.Forms.CheckBox();
			this.startPageText = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.openTabsInBackGroundCheck = new System.Windows.Forms.CheckBox();
			this.helpPathPrefsTab = new System.Windows.Forms.TabPage();
			this.label7 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.showExtensionBooksCheck = new System.Windows.Forms.CheckBox();
			this.showFlashHowtoBooksCheck = new System.Windows.Forms.CheckBox();
			this.showFlashHelpBooksCheck = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.helpPathNameField = new System.Windows.Forms.TextBox();
			this.helpPathListBox = new System.Windows.Forms.ListBox();
			this.deleteHelpButton = new System.Windows.Forms.Button();
			this.edithelpButton = new System.Windows.Forms.Button();
			this.addHelpButton = new System.Windows.Forms.Button();
			this.helpPathLabel = new System.Windows.Forms.Label();
			this.themesTab = new System.Windows.Forms.TabPage();
			this.label4 = new System.Windows.Forms.Label();
			this.descriptionField = new System.Windows.Forms.TextBox();
			this.authorLabel = new System.Windows.Forms.LinkLabel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.themesCombo = new System.Windows.Forms.ComboBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.startUrlContext = new System.Windows.Forms.ContextMenu();
			this.mxnaMenuItem = new System.Windows.Forms.MenuItem();
			this.fullAsAGoogMenuItem = new System.Windows.Forms.MenuItem();
			this.separatorMenuItem = new System.Windows.Forms.MenuItem();
			this.blankMenuItem = new System.Windows.Forms.MenuItem();
			this.openHelpFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.highlightColorDialog = new System.Windows.Forms.ColorDialog();
			this.preferencesTab.SuspendLayout();
			this.generalPrefsTab.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.helpPathPrefsTab.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.themesTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// preferencesTab
			// 
			this.preferencesTab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.preferencesTab.Controls.Add(this.generalPrefsTab);
			this.preferencesTab.Controls.Add(this.helpPathPrefsTab);
			this.preferencesTab.Controls.Add(this.themesTab);
			this.preferencesTab.Location = new System.Drawing.Point(8, 8);
			this.preferencesTab.Name = "preferencesTab";
			this.preferencesTab.SelectedIndex = 0;
			this.preferencesTab.Size = new System.Drawing.Size(426, 363);
			this.preferencesTab.TabIndex = 0;
			this.preferencesTab.TabStop = false;
			// 
			// generalPrefsTab
			// 
			this.generalPrefsTab.Controls.Add(this.groupBox3);
			this.generalPrefsTab.Controls.Add(this.toggleOnSelectCheck);
			this.generalPrefsTab.Controls.Add(this.menuPictBox);
			this.generalPrefsTab.Controls.Add(this.clearLogCheck);
			this.generalPrefsTab.Controls.Add(this.startPageText);
			this.generalPrefsTab.Controls.Add(this.label1);
			this.generalPrefsTab.Controls.Add(this.openTabsInBackGroundCheck);
			this.generalPrefsTab.Location = new System.Drawing.Point(4, 22);
			this.generalPrefsTab.Name = "generalPrefsTab";
			this.generalPrefsTab.Size = new System.Drawing.Size(418, 337);
			this.generalPrefsTab.TabIndex = 0;
			this.generalPrefsTab.Text = "General";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox3.Controls.Add(this.ecmaSearchCheck);
			this.groupBox3.Controls.Add(this.highlightSearchCheck);
			this.groupBox3.Controls.Add(this.highlightColorButton);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Location = new System.Drawing.Point(8, 232);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(400, 96);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Search";
			// 
			// ecmaSearchCheck
			// 
			this.ecmaSearchCheck.Location = new System.Drawing.Point(8, 16);
			this.ecmaSearchCheck.Name = "ecmaSearchCheck";
			this.ecmaSearchCheck.Size = new System.Drawing.Size(256, 24);
			this.ecmaSearchCheck.TabIndex = 6;
			this.ecmaSearchCheck.Text = "Use ECMA mode for Regular Expressions";
			this.ecmaSearchCheck.CheckedChanged += new System.EventHandler(this.ecmaSearchCheck_CheckedChanged);
			// 
			// highlightSearchCheck
			// 
			this.highlightSearchCheck.Location = new System.Drawing.Point(8, 40);
			this.highlightSearchCheck.Name = "highlightSearchCheck";
			this.highlightSearchCheck.Size = new System.Drawing.Size(264, 24);
			this.highlightSearchCheck.TabIndex = 7;
			this.highlightSearchCheck.Text = "Highlight search terms in results (experimental)";
			this.highlightSearchCheck.CheckedChanged += new System.EventHandler(this.highlightSearchCheck_CheckedChanged);
			// 
			// highlightColorButton
			// 
			this.highlightColorButton.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.highlightColorButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.highlightColorButton.Location = new System.Drawing.Point(8, 72);
			this.highlightColorButton.Name = "highlightColorButton";
			this.highlightColorButton.Size = new System.Drawing.Size(12, 12);
			this.highlightColorButton.TabIndex = 8;
			this.highlightColorButton.Click += new System.EventHandler(this.highlightColorButton_Click);
			this.highlightColorButton.BackColorChanged += new System.EventHandler(this.highlightColorButton_BackColorChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(24, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 16);
			this.label8.TabIndex = 9;
			this.label8.Text = "Highlight color";
			// 
			// toggleOnSelectCheck
			// 
			this.toggleOnSelectCheck.Location = new System.Drawing.Point(8, 80);
			this.toggleOnSelectCheck.Name = "toggleOnSelectCheck";
			this.toggleOnSelectCheck.Size = new System.Drawing.Size(184, 24);
			this.toggleOnSelectCheck.TabIndex = 5;
			this.toggleOnSelectCheck.Text = "Toggle node state on click";
			this.toggleOnSelectCheck.CheckedChanged += new System.EventHandler(this.toggleOnSelectCheck_CheckedChanged);
			// 
			// menuPictBox
			// 
			this.menuPictBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.menuPictBox.Location = new System.Drawing.Point(392, 40);
			this.menuPictBox.Name = "menuPictBox";
			this.menuPictBox.Size = new System.Drawing.Size(16, 16);
			this.menuPictBox.TabIndex = 4;
			this.menuPictBox.TabStop = false;
			this.menuPictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.menuPictBox_MouseDown);
			// 
			// clearLogCheck
			// 
			this.clearLogCheck.Location = new System.Drawing.Point(8, 104);
			this.clearLogCheck.Name = "clearLogCheck";
			this.clearLogCheck.Size = new System.Drawing.Size(152, 24);
			this.clearLogCheck.TabIndex = 2;
			this.clearLogCheck.Text = "Clear error log on start";
			this.clearLogCheck.CheckedChanged += new System.EventHandler(this.clearLogCheck_CheckedChanged);
			// 
			// startPageText
			// 
			this.startPageText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.startPageText.Location = new System.Drawing.Point(8, 32);
			this.startPageText.Name = "startPageText";
			this.startPageText.Size = new System.Drawing.Size(384, 20);
			this.startPageText.TabIndex = 0;
			this.startPageText.Text = "";
			this.startPageText.TextChanged += new System.EventHandler(this.startPageText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Start Page:";
			// 
			// openTabsInBackGroundCheck
			// 
			this.openTabsInBackGroundCheck.Location = new System.Drawing.Point(8, 128);
			this.openTabsInBackGroundCheck.Name = "openTabsInBackGroundCheck";
			this.openTabsInBackGroundCheck.Size = new System.Drawing.Size(184, 24);
			this.openTabsInBackGroundCheck.TabIndex = 3;
			this.openTabsInBackGroundCheck.Text = "Open new tabs in background";
			this.openTabsInBackGroundCheck.CheckedChanged += new System.EventHandler(this.openTabsInBackGroundCheck_CheckedChanged);
			// 
			// helpPathPrefsTab
			// 
			this.helpPathPrefsTab.Controls.Add(this.label7);
			this.helpPathPrefsTab.Controls.Add(this.groupBox2);
			this.helpPathPrefsTab.Controls.Add(this.groupBox1);
			this.helpPathPrefsTab.Location = new System.Drawing.Point(4, 22);
			this.helpPathPrefsTab.Name = "helpPathPrefsTab";
			this.helpPathPrefsTab.Size = new System.Drawing.Size(418, 337);
			this.helpPathPrefsTab.TabIndex = 3;
			this.helpPathPrefsTab.Text = "Help";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 320);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(400, 16);
			this.label7.TabIndex = 7;
			this.label7.Text = "Changes will take affect the next time the application is started.";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox2.Controls.Add(this.showExtensionBooksCheck);
			this.groupBox2.Controls.Add(this.showFlashHowtoBooksCheck);
			this.groupBox2.Controls.Add(this.showFlashHelpBooksCheck);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(400, 96);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Flash Help";
			// 
			// showExtensionBooksCheck
			// 
			this.showExtensionBooksCheck.Location = new System.Drawing.Point(8, 64);
			this.showExtensionBooksCheck.Name = "showExtensionBooksCheck";
			this.showExtensionBooksCheck.Size = new System.Drawing.Size(208, 24);
			this.showExtensionBooksCheck.TabIndex = 2;
			this.showExtensionBooksCheck.Text = "Show Help from Installed Extensions";
			this.showExtensionBooksCheck.CheckedChanged += new System.EventHandler(this.showExtensionBooksCheck_CheckedChanged);
			// 
			// showFlashHowtoBooksCheck
			// 
			this.showFlashHowtoBooksCheck.Location = new System.Drawing.Point(8, 40);
			this.showFlashHowtoBooksCheck.Name = "showFlashHowtoBooksCheck";
			this.showFlashHowtoBooksCheck.Size = new System.Drawing.Size(176, 24);
			this.showFlashHowtoBooksCheck.TabIndex = 1;
			this.showFlashHowtoBooksCheck.Text = "Show Flash HowTo Books";
			this.showFlashHowtoBooksCheck.CheckedChanged += new System.EventHandler(this.showFlashHowtoBooksCheck_CheckedChanged);
			// 
			// showFlashHelpBooksCheck
			// 
			this.showFlashHelpBooksCheck.Location = new System.Drawing.Point(8, 16);
			this.showFlashHelpBooksCheck.Name = "showFlashHelpBooksCheck";
			this.showFlashHelpBooksCheck.Size = new System.Drawing.Size(184, 24);
			this.showFlashHelpBooksCheck.TabIndex = 0;
			this.showFlashHelpBooksCheck.Text = "Show Flash Help Books";
			this.showFlashHelpBooksCheck.CheckedChanged += new System.EventHandler(this.showFlashHelpBooksCheck_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.helpPathNameField);
			this.groupBox1.Controls.Add(this.helpPathListBox);
			this.groupBox1.Controls.Add(this.deleteHelpButton);
			this.groupBox1.Controls.Add(this.edithelpButton);
			this.groupBox1.Controls.Add(this.addHelpButton);
			this.groupBox1.Controls.Add(this.helpPathLabel);
			this.groupBox1.Location = new System.Drawing.Point(8, 120);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(400, 192);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "HTML Help";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 144);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(32, 16);
			this.label6.TabIndex = 7;
			this.label6.Text = "Path:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 16);
			this.label5.TabIndex = 6;
			this.label5.Text = "Name:";
			// 
			// helpPathNameField
			// 
			this.helpPathNameField.Enabled = false;
			this.helpPathNameField.Location = new System.Drawing.Point(48, 112);
			this.helpPathNameField.Name = "helpPathNameField";
			this.helpPathNameField.Size = new System.Drawing.Size(280, 20);
			this.helpPathNameField.TabIndex = 5;
			this.helpPathNameField.Text = "";
			this.helpPathNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.helpPathNameField_KeyUp);
			// 
			// helpPathListBox
			// 
			this.helpPathListBox.HorizontalScrollbar = true;
			this.helpPathListBox.Location = new System.Drawing.Point(8, 16);
			this.helpPathListBox.Name = "helpPathListBox";
			this.helpPathListBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.helpPathListBox.Size = new System.Drawing.Size(320, 82);
			this.helpPathListBox.TabIndex = 0;
			this.helpPathListBox.SelectedIndexChanged += new System.EventHandler(this.helpPathListBox_SelectedIndexChanged);
			// 
			// deleteHelpButton
			// 
			this.deleteHelpButton.Enabled = false;
			this.deleteHelpButton.Location = new System.Drawing.Point(336, 80);
			this.deleteHelpButton.Name = "deleteHelpButton";
			this.deleteHelpButton.Size = new System.Drawing.Size(56, 24);
			this.deleteHelpButton.TabIndex = 4;
			this.deleteHelpButton.Text = "Delete";
			this.deleteHelpButton.Click += new System.EventHandler(this.deleteHelpButton_Click);
			// 
			// edithelpButton
			// 
			this.edithelpButton.Enabled = false;
			this.edithelpButton.Location = new System.Drawing.Point(336, 48);
			this.edithelpButton.Name = "edithelpButton";
			this.edithelpButton.Size = new System.Drawing.Size(56, 23);
			this.edithelpButton.TabIndex = 3;
			this.edithelpButton.Text = "Edit";
			this.edithelpButton.Click += new System.EventHandler(this.edithelpButton_Click);
			// 
			// addHelpButton
			// 
			this.addHelpButton.Location = new System.Drawing.Point(336, 16);
			this.addHelpButton.Name = "addHelpButton";
			this.addHelpButton.Size = new System.Drawing.Size(56, 23);
			this.addHelpButton.TabIndex = 2;
			this.addHelpButton.Text = "Add";
			this.addHelpButton.Click += new System.EventHandler(this.addHelpButton_Click);
			// 
			// helpPathLabel
			// 
			this.helpPathLabel.Location = new System.Drawing.Point(56, 144);
			this.helpPathLabel.Name = "helpPathLabel";
			this.helpPathLabel.Size = new System.Drawing.Size(336, 40);
			this.helpPathLabel.TabIndex = 1;
			// 
			// themesTab
			// 
			this.themesTab.Controls.Add(this.label4);
			this.themesTab.Controls.Add(this.descriptionField);
			this.themesTab.Controls.Add(this.authorLabel);
			this.themesTab.Controls.Add(this.label3);
			this.themesTab.Controls.Add(this.label2);
			this.themesTab.Controls.Add(this.themesCombo);
			this.themesTab.Location = new System.Drawing.Point(4, 22);
			this.themesTab.Name = "themesTab";
			this.themesTab.Size = new System.Drawing.Size(418, 337);
			this.themesTab.TabIndex = 2;
			this.themesTab.Text = "Themes";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.Location = new System.Drawing.Point(8, 312);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(384, 23);
			this.label4.TabIndex = 5;
			this.label4.Text = "Changes will take affect the next time the application is started.";
			// 
			// descriptionField
			// 
			this.descriptionField.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.descriptionField.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.descriptionField.Location = new System.Drawing.Point(64, 80);
			this.descriptionField.Multiline = true;
			this.descriptionField.Name = "descriptionField";
			this.descriptionField.ReadOnly = true;
			this.descriptionField.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.descriptionField.Size = new System.Drawing.Size(336, 216);
			this.descriptionField.TabIndex = 9;
			this.descriptionField.Text = "";
			// 
			// authorLabel
			// 
			this.authorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.authorLabel.Location = new System.Drawing.Point(64, 56);
			this.authorLabel.Name = "authorLabel";
			this.authorLabel.Size = new System.Drawing.Size(336, 23);
			this.authorLabel.TabIndex = 8;
			this.authorLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.authorLabel_LinkClicked);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "Author:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Theme:";
			// 
			// themesCombo
			// 
			this.themesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.themesCombo.Location = new System.Drawing.Point(64, 24);
			this.themesCombo.Name = "themesCombo";
			this.themesCombo.Size = new System.Drawing.Size(184, 21);
			this.themesCombo.TabIndex = 7;
			this.themesCombo.SelectedIndexChanged += new System.EventHandler(this.themesCombo_SelectedIndexChanged);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(352, 387);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okButton.Enabled = false;
			this.okButton.Location = new System.Drawing.Point(264, 387);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// startUrlContext
			// 
			this.startUrlContext.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.mxnaMenuItem,
																							 this.fullAsAGoogMenuItem,
																							 this.separatorMenuItem,
																							 this.blankMenuItem});
			// 
			// mxnaMenuItem
			// 
			this.mxnaMenuItem.Index = 0;
			this.mxnaMenuItem.Text = "MXNA";
			this.mxnaMenuItem.Click += new System.EventHandler(this.mxnaMenuItem_Click);
			// 
			// fullAsAGoogMenuItem
			// 
			this.fullAsAGoogMenuItem.Index = 1;
			this.fullAsAGoogMenuItem.Text = "FullAsAGoog";
			this.fullAsAGoogMenuItem.Click += new System.EventHandler(this.fullAsAGoogMenuItem_Click);
			// 
			// separatorMenuItem
			// 
			this.separatorMenuItem.Index = 2;
			this.separatorMenuItem.Text = "-";
			// 
			// blankMenuItem
			// 
			this.blankMenuItem.Index = 3;
			this.blankMenuItem.Text = "Blank";
			this.blankMenuItem.Click += new System.EventHandler(this.blankMenuItem_Click);
			// 
			// highlightColorDialog
			// 
			this.highlightColorDialog.AnyColor = true;
			this.highlightColorDialog.FullOpen = true;
			// 
			// PreferencesForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(442, 416);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.preferencesTab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreferencesForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.Load += new System.EventHandler(this.PreferencesForm_Load);
			this.preferencesTab.ResumeLayout(false);
			this.generalPrefsTab.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.helpPathPrefsTab.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.themesTab.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Called once, from Load. Adds one ImageTheme per valid theme folder, in the order
		/// GetDirectories returns them, which is not guaranteed to be sorted.
		/// </summary>
		private void loadThemes()
		{
			// Each subfolder of "themes" next to the executable is a theme when it contains an
			// index.xml file.
			DirectoryInfo themesFolder = new DirectoryInfo(Path.Combine(Application.StartupPath, "themes"));
			// With no themes folder the combo stays empty and populateTheme is never called.
			if (themesFolder.Exists)
			{
				DirectoryInfo[] themeFolders = themesFolder.GetDirectories();
				int len = themeFolders.Length;
				for (int i = 0; i < len; i++)
				{
					DirectoryInfo themeFolder = themeFolders[i];
					if (File.Exists(Path.Combine(themeFolder.FullName, "index.xml")))
					{
						try
						{
							// A theme whose index.xml fails to load is skipped, and the rest still
							// load.
							int index = themesCombo.Items.Add(new ImageTheme(Path.Combine(themeFolder.FullName, "index.xml")));
							// Preselects the theme whose folder name equals the saved setting. If
							// none matches, nothing is selected.
							if (themeFolder.Name == settings.Theme)
								themesCombo.SelectedIndex = index;
						}
						catch (Exception)
						{}
					}
				}
			}
		}
		private void populateTheme()
		{
			// Assumes an item is selected. It is only called from SelectedIndexChanged.
			ImageTheme theme = (ImageTheme)themesCombo.SelectedItem;
			authorLabel.Text = theme.Author;
			// The whole author text is made the clickable area.
			authorLabel.LinkArea = new LinkArea(0, authorLabel.Text.Length);
			// Clears any visited state left over from the previous theme's link.
			authorLabel.LinkVisited = false;
			descriptionField.Text = theme.Description;
		}
		/// <summary>
		/// Closes without touching settings or raising OnSettingsUpdated. Escape also ends up here,
		/// because this button is the form's CancelButton.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// On a bad start URL the method returns early. The dialog stays open with every control
		/// value kept, and nothing is written into settings.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// With no subscriber nothing is validated or written, and the dialog just closes.
			if (OnSettingsUpdated != null)
			{
				string url = startPageText.Text;
				Uri startUri = null;
				try
				{
					startUri = new Uri(url);
				}
				catch(Exception)
				{
					MessageBox.Show("Please enter a valid start URL.", "Invalid Start URL", MessageBoxButtons.OK, MessageBoxIcon.Error);
					startPageText.Focus();
					startPageText.SelectionStart = 0;
					startPageText.SelectionLength = startPageText.Text.Length;
					return;
				}
				// The parsed Uri's string form is stored, not the raw text.
				settings.StartURL = startUri.ToString();
				settings.UseEcmaRegex = this.ecmaSearchCheck.Checked;
				settings.OpenTabsInBackground = this.openTabsInBackGroundCheck.Checked;
				settings.Theme = themesCombo.Text;
				settings.ClearLogOnStart = this.clearLogCheck.Checked;
				settings.ToggleNodeOnSelect = this.toggleOnSelectCheck.Checked;
				settings.ShowFlashHelpBooks = this.showFlashHelpBooksCheck.Checked;
				settings.ShowFlashHowtoBooks = this.showFlashHowtoBooksCheck.Checked;
				settings.HighlightSearchTerm = this.highlightSearchCheck.Checked;
				// Stored in the same HTML colour form that the constructor read back with
				// FromHtml.
				settings.SearchTermHighlightColor = ColorTranslator.ToHtml(this.highlightColorButton.BackColor);
				settings.ShowUserHelpBooks = this.showExtensionBooksCheck.Checked;
				// The list order becomes the order of HelpPaths in the settings.
				int len = this.helpPathListBox.Items.Count;
				HelpPath[] paths = new HelpPath[len];
				for (int i=0; i<len; i++)
				{
					// These are the dialog's own HelpPath objects, so renames and path edits made
					// in the list are what get saved.
					paths[i] = (HelpPath)this.helpPathListBox.Items[i];
				}
				settings.HelpPaths = paths;
				// Subscribers receive the same settings instance that was just written.
				OnSettingsUpdated.Invoke(this, new SettingsUpdatedEventArgs(settings));
			}
			this.Close();
		}

		/// <summary>
		/// This handler and the other CheckedChanged handlers only mark the dialog as changed.
		/// Values are read from the controls on OK.
		/// </summary>
		private void openTabsInBackGroundCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		private void ecmaSearchCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		private void startPageCombo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.okButton.Enabled = true;
		}

		/// <summary>
		/// Themes load here rather than in the constructor, so themesCombo stays empty until the
		/// form is first shown.
		/// </summary>
		private void PreferencesForm_Load(object sender, System.EventArgs e)
		{
			loadThemes();
			// Set only after loadThemes, because selecting the saved theme there raises
			// SelectedIndexChanged. Until this flag is true that event must not enable OK.
			inited = true;
		}

		private void themesCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			populateTheme();
			// The handler still runs while themes load so the author and description match the
			// preselected theme. Only the OK enabling is held back.
			if (inited)
				this.okButton.Enabled = true;
		}

		/// <summary>
		/// Uri parse failures and Process.Start errors are swallowed, so a bad author URL does
		/// nothing.
		/// </summary>
		private void authorLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ImageTheme theme = (ImageTheme)themesCombo.SelectedItem;
			string authorUrl = theme.AuthorUrl;
			try
			{
				Uri uri = new Uri(authorUrl);
				// File URIs are not launched. Only other schemes reach Process.Start.
				if (uri.IsFile) return;
				// Process.Start with a URL string hands it to the shell, which opens it with the
				// default handler for its scheme.
				Process.Start(uri.ToString());
			}
			catch (Exception)
			{
			}
			// Reset so the link never stays marked as visited.
			authorLabel.LinkVisited = false;
		}

		private void startPageText_TextChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		private void mxnaMenuItem_Click(object sender, System.EventArgs e)
		{
			// Setting Text fires startPageText_TextChanged, which enables OK. The preset is still
			// checked on OK like typed text.
			this.startPageText.Text = "http://www.newsfeed.example/mxna/helppanel.cfm?category=Flash";
		}

		private void fullAsAGoogMenuItem_Click(object sender, System.EventArgs e)
		{
			this.startPageText.Text = "http://www.fullasagoog.com/fhgoog.cfm";
		}

		private void clearLogCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		private void blankMenuItem_Click(object sender, System.EventArgs e)
		{
			this.startPageText.Text = "about:blank";
		}

		/// <summary>
		/// Any mouse button pressed on the arrow image opens the start page menu at the click
		/// point.
		/// </summary>
		private void menuPictBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Get the location of the click within the picturebox
			Point location = new Point(e.X, e.Y);
			
			// Translate this location to point in client coordinates.
			Point screenPoint = menuPictBox.PointToScreen(location);
			// ContextMenu.Show takes a point relative to the control passed in. The click is
			// mapped from picture box coordinates through screen coordinates to form coordinates.
			Point clientPoint = this.PointToClient(screenPoint);
			startUrlContext.Show(this, clientPoint);

		}

		/// <summary>
		/// Duplicates are checked before parsing, so a file that is already listed is never opened
		/// again.
		/// </summary>
		private void addHelpButton_Click(object sender, System.EventArgs e)
		{
			DialogResult result = this.openHelpFileDialog.ShowDialog();
			if(result == DialogResult.OK)
			{
				string path = this.openHelpFileDialog.FileName;
				// On a duplicate, helpPathExists has already warned and selected the existing
				// entry.
				if (helpPathExists(path)) return;
				if (!isValidHelpXml(path))
				{
					MessageBox.Show(
						"The specified file is not in a recognized format.",
						"Invalid Help XML Format",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}
				this.okButton.Enabled = true;
				FileInfo file = new FileInfo(path);
				// The default display name is the file name with its extension. For example
				// C:\help\toc.xml gives toc.xml, which the user can rename in the name field.
				string name = file.Name;
				HelpPath helpPath = new HelpPath(path,name);
				int i  = this.helpPathListBox.Items.Add(helpPath);
				// Selecting the new item fills the path label and name field through
				// SelectedIndexChanged.
				this.helpPathListBox.SelectedIndex = i;
			}
		}

		private void deleteHelpButton_Click(object sender, System.EventArgs e)
		{
			int selectedIndex = this.helpPathListBox.SelectedIndex;
			if(selectedIndex < 0) //nothing to delete!
				return;
			this.okButton.Enabled = true;
			this.helpPathListBox.Items.RemoveAt(selectedIndex);
			// Example: with three entries and the first deleted, count is 2 and the selection
			// moves to index 1, which was the third entry.
			int count = this.helpPathListBox.Items.Count;
			if(count == 0)
			{
				// With the list empty, SelectedIndexChanged has already disabled Edit, Delete and
				// the name field. Only the path label needs clearing.
				this.helpPathLabel.Text = "";
			}
			else
			{
				// After a delete the selection moves to the last item, not the one next to the
				// removed entry.
				this.helpPathListBox.SelectedIndex = count - 1;
			}
		}

		/// <summary>
		/// Keeps Edit, Delete and the name field in step with whether anything is selected. The
		/// path label is only updated when an item exists.
		/// </summary>
		private void helpPathListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			object item = this.helpPathListBox.SelectedItem;
			if (item == null)
			{
				this.edithelpButton.Enabled = false;
				this.deleteHelpButton.Enabled = false;
				this.helpPathNameField.Enabled = false;
				return;
			}
			this.edithelpButton.Enabled = true;
			this.deleteHelpButton.Enabled = true;
			this.helpPathNameField.Enabled = true;
			HelpPath path = (HelpPath)this.helpPathListBox.SelectedItem;
			this.helpPathLabel.Text = path.Path;
			this.helpPathNameField.Text = path.Name;
		}

		private void edithelpButton_Click(object sender, System.EventArgs e)
		{
			int selectedIndex = this.helpPathListBox.SelectedIndex;
			HelpPath path = (HelpPath)this.helpPathListBox.Items[selectedIndex];
			if(path == null)
				return;
			// The file dialog opens on the entry's current file.
			this.openHelpFileDialog.FileName = path.Path;
			DialogResult result = this.openHelpFileDialog.ShowDialog();
			if(result == DialogResult.OK)
			{
				string selectedPath = this.openHelpFileDialog.FileName;
				// Runs the same duplicate and format checks as Add, in the same order.
				if (helpPathExists(selectedPath)) return;
				if (!isValidHelpXml(selectedPath))
				{
					MessageBox.Show(
						"The specified file is not in a recognized format.",
						"Invalid Help XML Format",
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}
				this.okButton.Enabled = true;
				// The HelpPath is changed in place. Its display name stays as it was, and only the
				// path and label change.
				path.Path = selectedPath;
				this.helpPathLabel.Text = path.Path;
			}

		}
		/// <summary>
		/// Has side effects: when the path is already listed it shows a warning and selects that
		/// entry before returning true.
		/// </summary>
		public bool helpPathExists(string path)
		{
			int existsAt = this.ContainsPath(this.helpPathListBox,path);
			if (existsAt == -1) return false;
			MessageBox.Show("The specified path has already been added.", "Path Already Added", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			this.helpPathListBox.SelectedIndex = existsAt;
			return true;
		}
		/// <summary>
		/// Returns the index of the first non-null item whose ToString equals searchStr exactly
		/// (ordinal, case-sensitive), or -1. Null items are skipped.
		/// </summary>
		public int ContainsString(ListBox lb,string searchStr)
		{
			ListBox.ObjectCollection objItems = lb.Items;
			int count = objItems.Count;
			for(int i=0;i<count;i++)
			{
				Object item = objItems[i];
				if(item !=null)
				{
					if(item.ToString().Equals(searchStr))
					{
						return(i);
					}
				}
			}
			return(-1);
		}
		/// <summary>
		/// Returns the index of the first item whose Path equals the given string exactly
		/// (case-sensitive), or -1. Every item must be a HelpPath or the cast throws.
		/// </summary>
		public int ContainsPath(ListBox lb,string path)
		{
			ListBox.ObjectCollection objItems = lb.Items;
			int count = objItems.Count;
			for(int i=0;i<count;i++)
			{
				HelpPath item = (HelpPath)objItems[i];
				if(item !=null)
				{
					if(item.Path.Equals(path))
					{
						return(i);
					}
				}
			}
			return(-1);
		}
		private void toggleOnSelectCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		private void showInTaskCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		/// <summary>
		/// Returns true only when the file parses as XML and its document element is
		/// WebWorksHelpTOC. For example a file whose root is &lt;toc&gt; returns false, and so does
		/// malformed XML.
		/// </summary>
		private bool isValidHelpXml(string path)
		{
			bool isValid = false;
			StreamReader reader = null;
			try
			{
				// A file that cannot be read or parsed is not help XML.
				reader = new StreamReader(path);
				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs and entities referenced by the file are not
				// fetched while loading.
				doc.XmlResolver = null;
				doc.Load(reader);
				// A file counts as help XML only when its root element matches this name.
				XmlNodeList nodes = doc.SelectNodes("/WebWorksHelpTOC");
				isValid = (nodes.Count > 0);
			}
			catch(Exception)
			{
				isValid = false;
			}
			finally
			{
				// The reader is closed on both paths, so a rejected file is not left open.
				if (reader != null) reader.Close();
			}
			return isValid;
		}

		/// <summary>
		/// Runs on every key release, including arrow and Tab keys, so each one re-inserts the item
		/// and enables OK. The name field is enabled only while an item is selected, which the
		/// SelectedItem cast relies on.
		/// </summary>
		private void helpPathNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int index = this.helpPathListBox.SelectedIndex;
			HelpPath path = (HelpPath)this.helpPathListBox.SelectedItem;
			path.Name = this.helpPathNameField.Text;
			// Removing and reinserting the item makes the ListBox redraw it, since it shows the
			// item's ToString. Removal clears the selection, so the index is restored next.
			this.helpPathListBox.Items.RemoveAt(index);
			this.helpPathListBox.Items.Insert(index, path);
			this.helpPathListBox.SelectedIndex = index;

			// Reselecting rewrites the name field from the item. Focus and the caret are put back
			// at the end so typing can continue.
			this.helpPathNameField.Focus();
			this.helpPathNameField.SelectionStart = this.helpPathNameField.TextLength;
			this.helpPathNameField.SelectionLength = 0;
			this.okButton.Enabled = true;
		}

		private void showFlashHelpBooksCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		private void showFlashHowtoBooksCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		private void highlightSearchCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
			this.highlightColorButton.Enabled = this.highlightSearchCheck.Checked;
		}

		private void highlightColorButton_Click(object sender, System.EventArgs e)
		{
			// The dialog opens on the button's current colour.
			this.highlightColorDialog.Color = this.highlightColorButton.BackColor;
			// The dialog result is not checked. On Cancel the dialog keeps the colour set just
			// above, so the button colour does not change.
			this.highlightColorDialog.ShowDialog();
			this.highlightColorButton.BackColor = this.highlightColorDialog.Color;
		}

		/// <summary>
		/// Fires only when the colour actually differs, so choosing the same colour leaves OK as it
		/// was.
		/// </summary>
		private void highlightColorButton_BackColorChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		private void showExtensionBooksCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			this.okButton.Enabled = true;
		}

		/// <summary>
		/// Signature for OnSettingsUpdated. The first argument is the sending form and the second
		/// carries the updated settings.
		/// </summary>
		public delegate void SettingsUpdatedEventHandler(object sender, SettingsUpdatedEventArgs args);
	}
}
