/*
 * Pairs a help path with a display name; both stay settable after construction.
 */
namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// Summary description for HelpPath.
	/// </summary>
	public class HelpPath
	{		
		private string path;
		private string name;

		public HelpPath()
		{			
		}

		public HelpPath(string path)
		{
			this.path = path;
		}
		public HelpPath(string path, string name)
		{		
			this.path = path;
			this.name = name;
		}

		public string Path
		{
			get{ return path;}
			set{ path = value;}
		}

		public string Name
		{
			get{ return name; }
			set{ name = value; }
		}
		
		/// <summary>
		/// Returns the name, not the path, so it is null unless a name was given or set.
		/// </summary>
		public override string ToString() 
		{
			return name;
		}
	}
}
