/*
 * Loads an icon theme from an XML index file and turns it into a Windows Forms ImageList. The
 * constructor notes the index file's folder. parse then reads the DTD-validated document into one
 * file-name field per icon, plus author, URL, description and mask colour. initImageList loads
 * each named file from that folder into the slot given by its index constant; that order matters,
 * since the image list needs both the file names and the mask. The properties hand back the raw
 * file names and metadata, while GetImageList gives the loaded images.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

namespace  com.prirofen.mesh.flash.help
{
	/// <summary>
	/// Icon Thmemer
	/// </summary>
	public class ImageTheme
	{		
		/// <summary>
		/// Slot numbers in the image list, running 0 to 31 without gaps. Adding an icon means a new
		/// constant here, a matching case in parse, a load line in initImageList and a longer
		/// placeholder loop there.
		/// </summary>
		public const int FOLDERSELECTINDEX = 0;
		public const int FOLDERCLOSEDINDEX = 1;
		public const int HELPDOCUMENTINDEX = 2;
		public const int OPENALLNODESINDEX = 3; 
		public const int CLOSEALLNODESINDEX = 4;
		public const int FINDNODEINDEX = 5;
		public const int OPENINSHELLINDEX = 6;
		public const int OPENINNEWTABINDEX = 7;
		public const int SEARCHSELECTALLINDEX = 8;
		public const int SEARCHUNSELECTALLINDEX = 9;
		public const int BROWSERBACKINDEX = 10;
		public const int BROWSERFORWARDINDEX = 11;
		public const int BROWSERHOMEINDEX = 12;
		public const int CLOSETABINDEX = 13;
		public const int REFERENCETABINDEX = 14;
		public const int SEARCHTABINDEX = 15;
		public const int ONLINESEARCHTABINDEX = 16;
		public const int FINDNEXTNODEINDEX = 17;
		public const int LIVEDOCSINDEX = 18;
		public const int COPYNODENAMEINDEX = 19;
		public const int COPYNODEPATHINDEX = 20;
		public const int OPENNODEINDEX = 21;
		public const int OPENCHILDNODESINDEX = 22;
		public const int CLOSENODEINDEX = 23;
		public const int CLOSECHILDNODESINDEX = 24;
		public const int ERRORLOGINDEX = 25;
		public const int PREFERENCESPANELINDEX = 26;
		public const int BROWSERREFRESHINDEX = 27;
		public const int LATESTRESOURCESINDEX = 28;
		public const int RESOURCEFOLDERINDEX = 29;
		public const int RESOURCEDOCUMENTINDEX = 30;
		public const int PRINTINDEX = 31;
				
        /// <summary>
        /// File names as read from the theme, taken relative to baseDir unless rooted; each stays
        /// null when its element is absent.
        /// </summary>
        private string folderSelect; //folder icon for selected node
		private string folderClosed;  //folder icon for closed folder node
		private string helpDocument; //help document icon
		private string errorStatusIcon;  //error icon (currently used for search status icon)
		private string openAllNodes; //control icons... avbove is for search
		private string closeAllNodes; 
		private string findNode;
		private string openInShell;
		private string openInNewTab;
		private string searchSelectAll;
		private string searchUnselectAll;
		private string browserBack;
		private string browserForward;
		private string browserHome;
		private string closeTab;
		private string referenceTab;
		private string searchTab;
		private string onlineSearchTab;
		private string findNextNode;
		private string livedocs;
		private string copyNodeName;
		private string copyNodePath;
		private string openNode;
		private string openChildNodes;
		private string closeNode;
		private string closeChildNodes;
		private string errorLog;
		private string preferencesPanel;
		private string browserRefresh;
		/// <summary>
		/// Path of the theme's XML index; its parent folder supplies baseDir and name.
		/// </summary>
		private string indexPath;
		private string baseDir;
		private string name;
		private string latestResources;
		private string resourceFolder;
		private string resourceDocument;
		private string print;
		
		private ImageList imageList;
		/// <summary>
		/// Transparent colour in HTML notation, always starting with "#" once parse has run.
		/// </summary>
		private string maskString;
		
		private string authorUrl;
		private string author;
		private string description;

		/// <summary>
		/// Kept as a field so the same delegate is attached to the validating reader in parse.
		/// </summary>
		private ValidationEventHandler invalidXMLEventHandler;

		public ImageTheme(string indexPath)
		{
			invalidXMLEventHandler = new ValidationEventHandler(OnInvalidXML);			
			
			this.indexPath = indexPath;
			// GetParent gives the folder holding the index file; for themes/blue/index.xml,
			// baseDir is that folder's full path and name is "blue".
			DirectoryInfo directoryInfo = Directory.GetParent(indexPath);
			baseDir = directoryInfo.FullName;
			name = directoryInfo.Name;
		
			// parse must run before initImageList, which reads the file names and maskString that
			// parse fills.
			parse();
			initImageList();
		}

		/// <summary>
		/// Every validation event is rethrown as a plain Exception, which aborts document.Load and
		/// escapes the constructor, so no theme object is produced.
		/// </summary>
		public void OnInvalidXML(object sender, ValidationEventArgs args)
		{
			throw (new Exception("Theme XML format in invalid." + "\n" + args.Message));
		}

		private void parse()										
		{				
			XmlTextReader reader = new XmlTextReader(indexPath);
			// The validating reader checks the document against its DTD while XmlDocument loads
			// through it.
			XmlValidatingReader vreader = new XmlValidatingReader(reader);						
			vreader.ValidationType = ValidationType.DTD; //currently, there is no
			// xml schema file for theme format
			vreader.ValidationEventHandler += invalidXMLEventHandler;
			
			XmlDocument document = new XmlDocument();		
			try
			{
				document.Load(vreader);
			}
			finally
			{
				// The readers are closed once the file is loaded, also when validation throws.
				reader.Close();
				vreader.Close();
			}
			
			//get author and website
			XmlNode authorNode = document.DocumentElement.GetElementsByTagName("author")[0];			
			// Only the first author element under the root is used; it must exist and carry a url
			// attribute, or these lookups throw.
			author = authorNode.InnerText;				
			authorUrl = authorNode.Attributes.GetNamedItem("url").Value;			

			//get description
			XmlNode descriptionNode = document.DocumentElement.GetElementsByTagName("description")[0];
			// As with author, the first description element anywhere under the root supplies the
			// text.
			description = descriptionNode.InnerText;						
				
			//get images			
			XmlNode imagesNode = document.DocumentElement.GetElementsByTagName("images")[0];					
			// The images element must carry a mask attribute whose value is a colour in HTML
			// notation.
			maskString = imagesNode.Attributes.GetNamedItem("mask").Value;			
			
			// Prefixes "#" when the value does not start with it, so "FF00FF" becomes "#FF00FF"
			// while "#FF00FF" stays as is.
			if(maskString.IndexOf("#")!=0)
			{
				maskString = "#" + maskString;
			}
			
			XmlNodeList children = imagesNode.ChildNodes;
	        
			string nodeName;
			string nodeValue;
		
			foreach(XmlNode node in children)
			{
				// Names are lowercased, so <FolderSelect> and <folderselect> both match. Children
				// whose names hit no case, such as comments named "#comment", are skipped, and a
				// repeated element overwrites the earlier value.
				nodeName = node.Name.ToLower();
				// InnerText is the icon's file name, resolved against baseDir when initImageList
				// loads it.
				nodeValue = node.InnerText;
			
				switch(nodeName)
				{	
					case "folderselect":
						folderSelect = nodeValue;
						break;
					
					case "folderclosed":
						folderClosed = nodeValue;
						break;

					case "helpdocument":						
						helpDocument = nodeValue;
						break;

					case "openallnodes":						
						openAllNodes = nodeValue;						
						break;

					case "closeallnodes":
						closeAllNodes = nodeValue;						
						break;

					case "findnode":
						findNode = nodeValue;						
						break;

					case "openinshell":
						openInShell = nodeValue;
						break;						
					case "openinnewtab":
						openInNewTab = nodeValue;
						break;
					case "searchselectall":
						searchSelectAll = nodeValue;
						break;
					case "searchunselectall":
						searchUnselectAll = nodeValue;
						break;
					case "browserback":		
						browserBack = nodeValue;
						break;
					case "browserforward":		
						browserForward = nodeValue;
						break;
					case "browserhome":	
						browserHome = nodeValue;
						break;
					case "closetab":
						closeTab = nodeValue;
						break;
					case "referencetab":
						referenceTab  = nodeValue;
						break;
					case "searchtab":
						searchTab = nodeValue;
						break;
					case "onlinesearchtab":
						onlineSearchTab = nodeValue;
						break;
					case "findnextnode":
						findNextNode = nodeValue;
						break;
					case "livedocs":
						livedocs = nodeValue;
						break;
					case "copynodename":
						copyNodeName = nodeValue;
						break;
					case "copynodepath":
						copyNodePath = nodeValue;	
						break;
					case "opennode":
						openNode = nodeValue;
						break;						
					case "openchildnodes":
						openChildNodes = nodeValue;
						break;
					case "closenode":
						closeNode = nodeValue;
						break;
					case "closechildnodes":
						closeChildNodes = nodeValue;
						break;
					case "errorlog":
						errorLog = nodeValue;
						break;
					case "preferencespanel":
						preferencesPanel = nodeValue;
						break;
					case "browserrefresh":
						browserRefresh = nodeValue;
						break;
					case "latestresources":
						latestResources = nodeValue;
						break;
					case "resourcefolder":
						resourceFolder = nodeValue;
						break;
					case "resourcedocument":
						resourceDocument = nodeValue;
						break;
					case "print":
						print = nodeValue;
						break;
				}			
			} //end of child loop

			
			//Get Other Icons

			XmlNodeList iconList = document.DocumentElement.GetElementsByTagName("icons")[0].ChildNodes;			
			
			string iconNodeName;
			string iconNodeValue;
		
			// Only errorstatusicon is read from the icons section; its file is exposed by
			// ErrorStatusIcon but never loaded into the image list.
			foreach(XmlNode node in iconList)
			{
				iconNodeName = node.Name.ToLower();
				iconNodeValue = node.InnerText;
			
				switch(iconNodeName)
				{	
					case "errorstatusicon":
						errorStatusIcon = iconNodeValue;
						break;										
				}			
			} //end of child loop

			document = null;		
		}		
			
		private void initImageList()
		{
			// The list is built once per theme, and GetImageList hands out this same instance.
			imageList = new ImageList();		
			
			// FromHtml turns the "#RRGGBB" mask into a Color, so "#FF00FF" gives magenta, and
			// pixels of that colour are drawn transparent.
			imageList.TransparentColor = System.Drawing.ColorTranslator.FromHtml(maskString);  //transparent color for icons

			//create empty images based upon the index count for help icons
			for(int i = 0, length=32; i < length;i++)
			{	
				// Fills 32 one-pixel placeholders, one for each index 0 to 31, because assigning
				// Images[i] below replaces an existing slot and needs the list to already reach i.
				imageList.Images.Add(new Bitmap(1,1));
			}
							
			// Each slot gets its file from baseDir, so "icons/folder.bmp" becomes
			// baseDir\icons\folder.bmp, while a rooted path is used as written. A null field, left
			// by an element the theme lacks, makes Path.Combine throw here, so every image element
			// handled in parse must be present.
			imageList.Images[FOLDERCLOSEDINDEX] = new Bitmap(Path.Combine(baseDir,folderClosed));
			imageList.Images[FOLDERSELECTINDEX] = new Bitmap(Path.Combine(baseDir,folderSelect));
			imageList.Images[HELPDOCUMENTINDEX] = new Bitmap(Path.Combine(baseDir,helpDocument));
			imageList.Images[OPENALLNODESINDEX] = new Bitmap(Path.Combine(baseDir,openAllNodes));
			imageList.Images[CLOSEALLNODESINDEX] = new Bitmap(Path.Combine(baseDir,closeAllNodes));
			imageList.Images[FINDNODEINDEX] = new Bitmap(Path.Combine(baseDir,findNode));
			imageList.Images[OPENINSHELLINDEX] = new Bitmap(Path.Combine(baseDir,openInShell));
			imageList.Images[OPENINNEWTABINDEX] = new Bitmap(Path.Combine(baseDir,openInNewTab));
			imageList.Images[SEARCHSELECTALLINDEX] = new Bitmap(Path.Combine(baseDir,searchSelectAll));
			imageList.Images[SEARCHUNSELECTALLINDEX] = new Bitmap(Path.Combine(baseDir,searchUnselectAll));
			imageList.Images[BROWSERBACKINDEX] = new Bitmap(Path.Combine(baseDir,browserBack));
			imageList.Images[BROWSERFORWARDINDEX] = new Bitmap(Path.Combine(baseDir,browserForward));
			imageList.Images[BROWSERHOMEINDEX] = new Bitmap(Path.Combine(baseDir,browserHome));
			imageList.Images[CLOSETABINDEX] = new Bitmap(Path.Combine(baseDir,closeTab));
			imageList.Images[REFERENCETABINDEX] = new Bitmap(Path.Combine(baseDir,referenceTab));
			imageList.Images[SEARCHTABINDEX] = new Bitmap(Path.Combine(baseDir,searchTab));
			imageList.Images[ONLINESEARCHTABINDEX] = new Bitmap(Path.Combine(baseDir,onlineSearchTab));			
			imageList.Images[FINDNEXTNODEINDEX] = new Bitmap(Path.Combine(baseDir,findNextNode));			
			imageList.Images[LIVEDOCSINDEX] = new Bitmap(Path.Combine(baseDir,livedocs));			
			imageList.Images[COPYNODENAMEINDEX] = new Bitmap(Path.Combine(baseDir,copyNodeName));			
			imageList.Images[COPYNODEPATHINDEX] = new Bitmap(Path.Combine(baseDir,copyNodePath));			
			imageList.Images[OPENNODEINDEX] = new Bitmap(Path.Combine(baseDir,openNode));			
			imageList.Images[OPENCHILDNODESINDEX] = new Bitmap(Path.Combine(baseDir,openChildNodes));			
			imageList.Images[CLOSENODEINDEX] = new Bitmap(Path.Combine(baseDir,closeNode));			
			imageList.Images[CLOSECHILDNODESINDEX] = new Bitmap(Path.Combine(baseDir,closeChildNodes));			
			imageList.Images[ERRORLOGINDEX] = new Bitmap(Path.Combine(baseDir,errorLog));			
			imageList.Images[PREFERENCESPANELINDEX] = new Bitmap(Path.Combine(baseDir,preferencesPanel));			
			imageList.Images[BROWSERREFRESHINDEX] = new Bitmap(Path.Combine(baseDir,browserRefresh));			
			imageList.Images[LATESTRESOURCESINDEX] = new Bitmap(Path.Combine(baseDir,latestResources));			
			imageList.Images[RESOURCEFOLDERINDEX] = new Bitmap(Path.Combine(baseDir,resourceFolder));			
			imageList.Images[RESOURCEDOCUMENTINDEX] = new Bitmap(Path.Combine(baseDir,resourceDocument));			
			// Print fills the last slot, index 31, which is why the placeholder loop runs to 32.
			imageList.Images[PRINTINDEX] = new Bitmap(Path.Combine(baseDir,print));			
		}

		/// <summary>
		/// Full path of the folder holding the index file, against which the icon file names are
		/// resolved.
		/// </summary>
		public string  BaseDir
		{
			get{ return baseDir;}
		}
		/// <summary>
		/// The url attribute of the theme's first author element.
		/// </summary>
		public string  AuthorUrl
		{
			get{ return authorUrl;}
		}
		public string  Author
		{
			get{ return author;}
		}
		public string  Description
		{
			get{ return description;}
		}

		/// <summary>
		/// Returns the image list built in the constructor; callers pick icons by the index
		/// constants above.
		/// </summary>
		public System.Windows.Forms.ImageList GetImageList()
		{
		return imageList;
		}

		public string Name
		{
			get{ return name;}
		}
		/// <summary>
		/// The icon properties from here on return the theme's file names as written, not loaded
		/// images; combine them with BaseDir to reach the files.
		/// </summary>
		public string Print
		{
			get{ return print;}
		}
		public string LatestResources
		{
			get{ return latestResources;}
		}
		public string ResourceFolder
		{
			get{ return resourceFolder;}
		}
		public string ResourceDocument
		{
			get{ return resourceDocument;}
		}
		public string BrowserRefresh
		{
			get{ return browserRefresh;}
		}
		public string PreferencesPanel
		{
			get{return preferencesPanel;}
		}
		public string ErrorLog
		{
			get{ return errorLog;}
		}
		public string CloseChildNodes
		{
			get{ return closeChildNodes;}
		}
		public string CloseNode
		{
			get{ return closeNode;}
		}
		public string OpenChildNodes
		{
			get{ return openChildNodes;}
		}
		public string OpenNode
		{
			get{ return openNode;}
		}
		public string CopyNodePath
		{
			get{ return copyNodePath;}
		}
		public string CopyNodeName
		{
			get{ return copyNodeName;}
		}
		public string Livedocs
		{
			get{ return livedocs;}
		}
		public string FindNextNode
		{
			get{ return findNextNode;}
		}
		public string OnlineSearchTab
		{
			get{ return onlineSearchTab;}
		}
		public string SearchTab
		{
			get{ return searchTab;}
		}
		public string ReferenceTab
		{
			get{ return referenceTab;}
		}
		public string CloseTab
		{
			get{ return closeTab;}
		}
		public string BrowserHome
		{
			get{ return browserHome;}
		}
		public string BrowserForward
		{
			get{ return browserForward;}
		}
		public string BrowserBack
		{
			get{ return browserBack;}
		}
		public string SearchUnselectAll
		{
			get{ return searchUnselectAll;}
		}
		public string SearchSelectAll
		{
			get{ return searchSelectAll;}
		}
		public string OpenInNewTab
		{
			get{ return openInNewTab;}
		}
		public string OpenInShell
		{
			get{ return openInShell;}
		}
		public string FindNode
		{
			get{ return findNode;}
		}
		public string CloseAllNodes
		{
			get{ return closeAllNodes;}
		}
		public string OpenAllNodes
		{
			get{ return openAllNodes;}
		}
		public string FolderSelect
		{
			get{ return folderSelect;}
		}
		public string FolderClosed
		{
			get{ return folderClosed;}
		}
		public string HelpDocument
		{
			get{ return helpDocument;}
		}
		/// <summary>
		/// Read from the icons section rather than from images, and the only icon here with no
		/// image-list slot.
		/// </summary>
		public string ErrorStatusIcon
		{
			get{ return errorStatusIcon;}
		}
		/// <summary>
		/// Shows the theme by its folder name, for example "blue" for themes/blue/index.xml.
		/// </summary>
		public override string ToString() 
		{
			return name;
		}
	}
}
