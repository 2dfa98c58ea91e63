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
			// This only assigns the name field to itself, so with this constructor Name always
			// stays null.
			if(name!=null)
				name = name;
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
		
		public override string ToString() 
		{
			return name;
		}
	}
}
