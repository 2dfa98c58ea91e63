using System.Windows.Forms;

namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// A Custom TreeNode for Flash help
	/// </summary>
	public class FlashTOCTreeNode:TreeNode
	{		
		private string helpFileName;
		private string helpDirName;
		private string helpDirPath;

		/// <summary>
		/// Both flags start false and are set only by code that builds or expands the tree.
		/// </summary>
		private bool hasExpanded = false;
		private bool hasSearchIndex = false;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public FlashTOCTreeNode():base()
		{			
		}

		/// <summary>
		/// Create a FlashTOCTreeNode
		/// </summary>		
		/// <param name="name">Flash Help string name</param>		
		public FlashTOCTreeNode(string name):base(name)
		{
		}	

		public bool HasExpanded
		{
			get{ return hasExpanded;}
			set{ hasExpanded = value; }
		}

		public bool HasSearchIndex
		{
			get{ return hasSearchIndex;}
			set{ hasSearchIndex = value; }
		}

		public string HelpDirName
		{
			get{ return helpDirName;}
			set{ helpDirName = value; }
		}
		
		public string HelpDirPath
		{
			get{ return helpDirPath;}
			set{ helpDirPath = value; }
		}
		
		public string HelpFileName
		{
			get{ return helpFileName;} 
			set{ helpFileName = value;}
		}
	}
}
