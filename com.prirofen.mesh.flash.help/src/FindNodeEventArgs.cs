namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// A node search from FindPanel: part of a node's name, and whether its case must match.
	/// </summary>
	public class FindNodeEventArgs
	{
		private string searchTerm;
		private bool matchCase;

		public FindNodeEventArgs(string searchTerm, bool matchCase)
		{
			this.searchTerm = searchTerm;
			this.matchCase = matchCase;
		}

		public string SearchTerm
		{
			get 
			{
				return this.searchTerm;
			}
		}

		public bool MatchCase
		{
			get 
			{
				return this.matchCase;
			}
		}
	}
}
