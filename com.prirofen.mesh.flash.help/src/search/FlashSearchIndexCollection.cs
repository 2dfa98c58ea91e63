using System;
using System.Collections;
namespace com.prirofen.mesh.flash.help.search
{
	/// <summary>
	/// Series of FlashSearchIndexs
	/// </summary>
	public class FlashSearchIndexCollection : DictionaryBase
	{
		public FlashSearchIndex this[string key]
		{				
			get
			{
				// Returns null for an unknown key rather than throwing.
				return (FlashSearchIndex)Dictionary[key];
			}
			set
			{
				Dictionary[key] = value;
			}
		}

		public void Add(string key,FlashSearchIndex value)
		{
			// Throws ArgumentException if the key already exists; use the indexer to replace an
			// entry.
			Dictionary.Add(key,value);
		}
		
		public bool Contains(string key)
		{
			return Dictionary.Contains(key);
		}
		
		public void Remove(string key)
		{ 
			Dictionary.Remove(key);
		}
		
		/// <summary>
		/// Whether the index object is stored in the collection, under any key.
		/// </summary>
		public bool Contains(FlashSearchIndex value)
		{
			return InnerHashtable.ContainsValue(value);
		}

		/// <summary>
		/// Search for a given term within all FlashSearchIndexs
		/// </summary>
		/// <param name="searchTerm">The search term.</param>
		/// <param name="matchCase">Match case or not. True yes, false no</param>
		/// <param name="regEx">Use regular expressions.</param>
		/// <returns>An Array List of Treenodes representing the collection that matched the search terms</returns>
		public ArrayList Search(string searchTerm,bool matchCase, bool regEx)
		{	
			return Search(searchTerm,matchCase,regEx,false);
		}
		/// <summary>
		/// Search for a given term within all FlashSearchIndexs
		/// </summary>
		/// <param name="searchTerm">The search term.</param>
		/// <param name="matchCase">Match case or not. True yes, false no</param>
		/// <param name="regEx">Use regular expressions</param>
		/// <param name="ecmaExp">Use ECMAScript regular expressions</param>		
		public ArrayList Search(string searchTerm,bool matchCase, bool regEx, bool ecmaExp)
		{			
			// Holds one root node per index that had at least one hit; it is empty when nothing
			// matched, never null.
			ArrayList resultsCollection = new ArrayList();
			
			IDictionaryEnumerator enumerator = GetEnumerator();
			
			while(enumerator.MoveNext())
			{				
				// Every index is searched in turn and loads its XML on first use, so the first
				// search may be slow or throw on a bad file.
				FlashTOCTreeNode rootNode = ((FlashSearchIndex)enumerator.Value).Search(searchTerm,matchCase,regEx,ecmaExp);
				
				if(rootNode.Nodes.Count>0)
				{
					resultsCollection.Add(rootNode);
				}
			}
			
			return resultsCollection;
		}
	/// <summary>
		/// Search for a given term within all FlashSearchIndexs
		/// </summary>
		/// <param name="searchTerm">The search term.</param>
		/// <param name="matchCase">Match case or not. True yes, false no</param>		
		public ArrayList Search(string searchTerm,bool matchCase)
		{
			// Defaults to plain-text search without ECMAScript.
			return Search(searchTerm,matchCase,false);		
		}
		/// <summary>
		/// Search for a given term within all FlashSearchIndexs
		/// </summary>
		/// <param name="searchTerm">The search term.</param>
		public ArrayList Search(string searchTerm)
		{
			return Search(searchTerm,false);
		}
	}
}
