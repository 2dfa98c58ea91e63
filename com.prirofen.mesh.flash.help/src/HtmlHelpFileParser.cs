/*
 * Builds a FlashTOCTreeNode tree from an XML table of contents whose element nesting mirrors the
 * tree. The constructor records the folder holding the file. Parse loads the XML, takes its second
 * top-level node as the root and hands each child to parseNode. parseNode recurses, copying the
 * "t" attribute as the label and "l" as the file name, and stamps every node with that folder.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// Summary description for HtmlHelpFileParser.
	/// </summary>
	public class HtmlHelpFileParser : HelpParserBase
	{
		private string tocPath;
		private string baseDirPath;
		private string baseDirName;

		public HtmlHelpFileParser(string tocPath)
		{
			this.tocPath = tocPath;
			FileInfo fileInfo = new FileInfo(tocPath);
			baseDirName = fileInfo.Directory.Name;
			baseDirPath = fileInfo.Directory.FullName;
		}

		override public FlashTOCTreeNode Parse()
		{			       
			StreamReader sr = null;					                 				
			
			try
			{        				
				sr = new StreamReader(tocPath);				
				XmlDocument document = new XmlDocument();		
				document.Load(sr);											
				// Index 1 skips the first top-level node, such as an XML declaration, so the file
				// needs at least two top-level nodes.
				XmlNode root = document.ChildNodes[1];								
				XmlNodeList children = root.ChildNodes;
					
				FlashTOCTreeNode rootNode = new FlashTOCTreeNode("Flex");
				
				foreach(XmlNode node in children)
				{
					rootNode.Nodes.Add(parseNode(node));					
				}
				
				return rootNode;
			}
			finally
			{
				if(sr!=null)
				{
					sr.Close();
				}
			}
		}
		private FlashTOCTreeNode parseNode(XmlNode node)
		{
			if(node==null)
			{
				return null;
			}

			XmlAttributeCollection attributes = node.Attributes;
							
			
			//t = label of node
			XmlNode nodeTxt = attributes.GetNamedItem("t");
			// An element without a "t" attribute gets an empty label rather than failing.
			string nodeLabel = "";

			if(nodeTxt!=null)
			{
				nodeLabel = nodeTxt.InnerText;					
			}

			//create node
			FlashTOCTreeNode tocNode = new FlashTOCTreeNode(nodeLabel);

			//l= path to file
			XmlNode nodeFile = attributes.GetNamedItem("l");			

			if(nodeFile!=null)
			{
				tocNode.HelpFileName = nodeFile.InnerText;										
			}

			//set folder name
			tocNode.HelpDirPath = baseDirPath;
			tocNode.HelpDirName = baseDirName;

			XmlNodeList children = node.ChildNodes;

			foreach(XmlNode childNode in children)
			{
				//add child nodes
				tocNode.Nodes.Add(parseNode(childNode));				
			}												

			return tocNode;
		}		
	}
}
