using System;
using System.Xml;

namespace com.prirofen.mesh.flash.help.search
{
	/// <summary>
	/// Class to parse a Search Plugin xml file for runtime use.
	/// </summary>
	public class SearchPluginParser
	{
		private string pluginPath;
		
		/// <summary>
		/// Creates a SearchPluginParser with the given plugin path
		/// </summary>
		/// <param name="pluginPath"></param>
		public SearchPluginParser(string pluginPath)
		{
			this.pluginPath = pluginPath;
		}
		
		/// <summary>
		/// Creates a SearchPluginParser and optionally immediately parses the file
		/// </summary>
		/// <param name="pluginPath"></param>
		/// <param name="parseFile"></param>
		public SearchPluginParser(string pluginPath, bool parseFile) : this(pluginPath)
		{
			if(parseFile)
			{
				Parse();
			}
		}

		/// <summary>
		/// Parses the file at the set plugin path
		/// </summary>
		/// <returns>a SearchPlugin built from the file</returns>

		public SearchPlugin Parse()
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities in the plugin file are not fetched.
			doc.XmlResolver = null;
			doc.Load(pluginPath);
			XmlNodeList searchPluginNodeList = doc.ChildNodes;
			// Only top-level nodes are scanned, so "search" must be the document element; the
			// first match wins.
			for(int i = 0, count = searchPluginNodeList.Count; i < count; i++)
			{
				XmlNode node = searchPluginNodeList[i];
				if (node.Name == "search")
				{
					SearchPlugin searchPlugin = new SearchPlugin();
					XmlAttributeCollection searchPluginAttributeCollection = node.Attributes;
					// A missing action, method or name attribute makes GetNamedItem return null
					// and this line throws NullReferenceException.
					searchPlugin.Action = searchPluginAttributeCollection.GetNamedItem("action").Value;
					searchPlugin.Method = searchPluginAttributeCollection.GetNamedItem("method").Value;
					searchPlugin.Name = searchPluginAttributeCollection.GetNamedItem("name").Value;
				
					XmlNodeList inputList = node.ChildNodes;
					for(int j = 0, icount = inputList.Count; j < icount; j++)
					{
						XmlNode input = inputList[j];
						if(input.Name == "input")
						{
							XmlAttributeCollection inputAttributeCollection = input.Attributes;
							// Only the presence of "user" counts, not its value; if several inputs
							// have it, the last one's name is kept.
							if(inputAttributeCollection.GetNamedItem("user") != null)
							{
								searchPlugin.InputName = inputAttributeCollection.GetNamedItem("name").Value;
							}
							else
							{
								// Fixed inputs need both name and value attributes.
								searchPlugin.AddQueryParam (inputAttributeCollection.GetNamedItem("name").Value, inputAttributeCollection.GetNamedItem("value").Value);
							}
						}
					}
					return searchPlugin;
				}
			}
			// Reached when no top-level "search" element exists.
			throw new Exception("Search Plugin format not recognized.\n" + pluginPath);
		}
	}
}
