namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// The last index search, kept so that pages opened from its results can highlight the term.
	/// </summary>
	public class SearchParams
	{
		private string searchTerm;
		private bool matchCase;
		private bool isRegex;

		public SearchParams(string searchTerm, bool matchCase, bool isRegex)
		{
			this.searchTerm = searchTerm;
			this.matchCase = matchCase;
			this.isRegex = isRegex;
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

		public bool IsRegex
		{
			get 
			{
				return this.isRegex;
			}
		}
	}
}
