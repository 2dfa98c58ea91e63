using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

namespace com.prirofen.mesh.flash.help
{	
	/// <summary>
	/// Summary description for FlashHelpTOCParser.
	/// </summary>
	public class FlashHelpTOCParser
	{
		private string tocPath;
		private string baseDirPath;
		private string baseDirName;		
		
		private FlashTOCTreeNode nodes = null;
			
		public FlashHelpTOCParser(string tocPath)
		{
			this.tocPath = tocPath;
			FileInfo fileInfo = new FileInfo(tocPath);
			baseDirName = fileInfo.Directory.Name;
			baseDirPath = fileInfo.Directory.FullName;
		}
		/// <summary>
		/// Builds the tree in one pass over the root's children, relying on document order: each
		/// element's name ends in a single digit giving its depth, and a node is attached under the
		/// most recent node seen one level higher.
		/// </summary>
		public FlashTOCTreeNode parse()
		{
			StreamReader sr = null;
			
			try 
			{
				sr = new StreamReader(tocPath);
                
				XmlDocument document = new XmlDocument();					
				document.Load(sr);					

				// ChildNodes[1] assumes the file starts with exactly one node (such as an XML
				// declaration) before the root element; a file without one, or with a comment
				// first, picks the wrong node.
				XmlNode root = document.ChildNodes[1];
				
				//create parent
				FlashTOCTreeNode rootNode = new FlashTOCTreeNode(root.Attributes.GetNamedItem("title").Value);
		        
				rootNode.HelpDirName = baseDirName;
				
				// The index file is only checked for existence here, not loaded; the flag tells
				// callers a search index sits beside the TOC.
				FileInfo searchIndexFile = new FileInfo(Path.Combine(baseDirPath,"help_search_index.xml"));
			    
				if(searchIndexFile.Exists)
				{					
					rootNode.HasSearchIndex = true;
				}
		
				XmlNodeList children = root.ChildNodes;						
				int numOfChildren = children.Count;
		        
				XmlNode node;   //holds a reference to a help TOC node's attributes
				string nodeName; //holds a help TOC node's name
				FlashTOCTreeNode menuNode;  //holds a reference to a menu node
		        
				ListDictionary nodeTrackHash = new ListDictionary();  
				XmlAttributeCollection attributes;
				XmlNode hrefNode;
				
				//create nodes
				for (int i=0;i<numOfChildren;i++)
				{						
					node = children[i];   //get help TOC node					
					nodeName = node.Name;  
			      
					//the last character of the element name is the level
					int level = Convert.ToInt32(nodeName.Substring(nodeName.Length-1));
		                        
					attributes = node.Attributes;   //get attributes
		            menuNode = new FlashTOCTreeNode(attributes.GetNamedItem("name").Value);
					hrefNode = attributes.GetNamedItem("href");		          
					
					if(hrefNode!=null)
					{                   
						menuNode.HelpFileName = hrefNode.Value;
					}
                    
					menuNode.HelpDirName = baseDirName;
                    menuNode.HelpDirPath = baseDirPath;
			        
					// if level is 1, we start from the root level
					
					if (level==1)
					{
						rootNode.Nodes.Add(menuNode);																				
						// A new level-1 node starts a fresh tracking table, so deeper entries from
						// the previous branch can never be picked up as parents.
						nodeTrackHash = new ListDictionary();
						nodeTrackHash.Add(level,menuNode);						
					}
					else
					{
						//add this node to the last menu of the level above
												
						((FlashTOCTreeNode)nodeTrackHash[level-1]).Nodes.Add(menuNode);						
						// Overwrites any earlier node at this depth, so later siblings and their
						// children attach to the newest one.
						nodeTrackHash[level] = menuNode;
					}
				} //end of loop			
				
				nodes = rootNode;						            		                             										
				return nodes;
			}  //end of try
			finally
			{
				// The reader is closed even when loading or parsing throws, so the file is not
				// left open.
				if(sr !=null)
				{
					sr.Close();
				}
			}
		}
		public string TOCPath
		{
			get{ return tocPath; }
			set{ tocPath = value; }
		}

		public FlashTOCTreeNode Nodes
		{
			get{ return nodes; }
		}
	}
}
