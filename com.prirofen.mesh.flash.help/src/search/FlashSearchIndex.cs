using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using com.prirofen.mesh.flash.help;

namespace com.prirofen.mesh.flash.help.search
{
	/// <summary>
	/// Search Index
	/// </summary>
	public class FlashSearchIndex
	{
		private string baseDirPath;
		private XmlDocument indexDocument;
		private string dirName;
		private string indexFilePath;
		private string name;
		
		public FlashSearchIndex(string indexFilePath)
		{
			this.indexFilePath = indexFilePath;
			FileInfo fileInfo = new FileInfo(indexFilePath);
			baseDirPath = fileInfo.Directory.FullName;
			dirName = fileInfo.Directory.Name;  //retreive the directory name. ex: docs
			
		}
		public string Name
		{
			get{ return name;}
		}

		
		/// <summary>
		/// With loadIndex true the XML is read at construction; otherwise it is read on the first
		/// Parse or Search call.
		/// </summary>
		public FlashSearchIndex(string indexFilePath,bool loadIndex):this(indexFilePath)
		{
			if(loadIndex)
			{			
				initIndex();
			}
		}

		/// <summary>
		/// Loads the whole index file and takes the book title from the first "book" element; Name
		/// stays null until this has run.
		/// </summary>
		private void initIndex()
		{
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(indexFilePath);
				indexDocument = new XmlDocument();
				//load XML
				
				indexDocument.Load(sr);				
				// Throws if there is no "book" element or it lacks a title attribute.
				name = indexDocument.GetElementsByTagName("book")[0].Attributes.GetNamedItem("title").Value;
				//get book title				
			}
			catch(Exception ex)
			{
				// Rethrowing this way resets the exception's stack trace to this method.
				throw ex;
			}
			finally
			{
				if(sr!=null)
				{
					sr.Close();
				}
			}
		}		
		
		private FlashTOCTreeNode xmlNodeToFlashTOCTreeNode(XmlNode node)
		{
			// Both title and href must be present; a missing one throws NullReferenceException.
			string title = node.Attributes.GetNamedItem("title").Value;						
			
			FlashTOCTreeNode newNode = new FlashTOCTreeNode(title);
			newNode.HelpFileName = node.Attributes.GetNamedItem("href").Value;
			newNode.HelpDirName = dirName;
			newNode.HelpDirPath = baseDirPath;
			
			return newNode;
		}

		/// <summary>
		/// Recursively turns an element list into a tree: elements without children become leaves,
		/// and every element with children becomes a branch labelled with the book name rather than
		/// its own title.
		/// </summary>
		private FlashTOCTreeNode xmlNodeListToFlashTOCTreeNode(XmlNodeList nodes)
		{
			//top level loop				
			FlashTOCTreeNode rootNode = new FlashTOCTreeNode(name);
		
			//loop and create navigation tree
			foreach(XmlNode node in nodes)
			{				
				//if no child nodes create leaf node, else create and walk the children
				if(!node.HasChildNodes)				
				{															
					rootNode.Nodes.Add(xmlNodeToFlashTOCTreeNode(node));															
				}
				else
				{										
					rootNode.Nodes.Add(xmlNodeListToFlashTOCTreeNode(node.ChildNodes));				
				}
			}  //end of foreach loop

			return rootNode;
		}

		public FlashTOCTreeNode Parse()
		{
			if(indexDocument==null)
			{
				initIndex();
			}
			
			return xmlNodeListToFlashTOCTreeNode(indexDocument.GetElementsByTagName("book")[0].ChildNodes);
		}
		public FlashTOCTreeNode Search(string searchTerm,bool matchCase, bool regEx)
		{			
			return Search(searchTerm,matchCase,regEx,false);			
		}
		/// <summary>
		/// Performs a search on this specific index. 
		/// </summary>
		/// <param name="searchTerm">The search term.</param>
		/// <param name="matchCase">Match case or not. True yes, false no</param>
		/// <param name="regEx">Use regular expressions</param>
		/// <param name="ecmaExp">Use ECMAScript (Visual Studio style) expressions</param>		
		/// <returns>Flash TOC Tree Node</returns>
		public FlashTOCTreeNode Search(string searchTerm,bool matchCase, bool regEx, bool ecmaExp)
		{											
			if(indexDocument==null)
			{				
				initIndex();		
			}	
													
			XmlNodeList nodes = indexDocument.GetElementsByTagName("book")[0].ChildNodes; 

						
			FlashTOCTreeNode rootNode = new FlashTOCTreeNode(name);
			
			string nodeText;
			
			// When the pattern is escaped, case matching still goes through these options, so
			// plain-text search honours matchCase too.
			RegexOptions regExOptions = matchCase?RegexOptions.None:RegexOptions.IgnoreCase;
			
			if(ecmaExp)
				regExOptions = regExOptions | RegexOptions.ECMAScript;

			
			//if not regular expression, do not care about backslashes etc...
			searchTerm = regEx?searchTerm:Regex.Escape(searchTerm);
			
						
			Match results;
				
			foreach(XmlNode node in nodes)
			{
				nodeText = node.Attributes.GetNamedItem("text").Value;
				// A fresh Regex.Match call per node uses the static regex cache, so the pattern is
				// not rebuilt for each node.
				results = Regex.Match(nodeText,searchTerm,regExOptions);
								
				if(results.Success)
				{					
					rootNode.Nodes.Add(xmlNodeToFlashTOCTreeNode(node));
				}
			}						
			
			return rootNode;					
		}
	}
}
