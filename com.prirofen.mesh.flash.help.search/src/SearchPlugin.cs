using System;
using System.Collections;
using System.Text;

namespace com.prirofen.mesh.flash.help.search
{
	/// <summary>
	/// Describes a search provider and builds query URLs for it.
	/// </summary>
	public class SearchPlugin
	{
		private string method;
		private string action;
		private string inputName;
		private string inputValue;
		private string name;
		Hashtable urlParams = new Hashtable();

		public SearchPlugin()
		{
		}

		/// <summary>
		/// Returns the action URL with the params of name and any other query
		/// ?name=someValue
		/// </summary>
		/// <param name="inputValue">the text to search for</param>
		public System.Uri GetUri(string inputValue)
		{
			// Hashtable order is unspecified, so fixed params may come out in any order; each is
			// followed by "&" so the user field always ends the URL.
			StringBuilder uriString = new StringBuilder(action + "?");
			IDictionaryEnumerator e = urlParams.GetEnumerator();
			while(e.MoveNext())
			{
				uriString.Append(e.Key);
				uriString.Append("=");
				// The plugin's own keys and values are appended as the file gives them; the search
				// text below is URL-encoded.
				uriString.Append((string)e.Value);
				uriString.Append("&");
			}
			uriString.Append(inputName);
			uriString.Append("=");
			uriString.Append(System.Uri.EscapeDataString(inputValue));
			// Throws if Action was never set or the result is not an absolute URI.
			return new System.Uri(uriString.ToString());
		}

		/// <summary>
		/// GetUri with the stored input value
		/// </summary>
		public System.Uri GetUri()
		{
			return GetUri(inputValue);
		}
		//Properties

		public string Method
		{
			get {return method;}
			set {method = value;}
		}
		public string Action
		{
			get {return action;}
			set {
				// An address without an http or https scheme gets "http://"; its case is kept, and
				// a null value throws here.
				string address = value;
				if(address.ToLower().IndexOf("http://") != 0 && address.ToLower().IndexOf("https://") != 0)
				{
					address = "http://" + address;
				}
				action = address;
			}
		}
		public string InputValue
		{
			get { return inputValue;}
			set { inputValue = value;}
		}
		public string InputName
		{
			get {return inputName;}
			set {inputName = value;}
		}
		public string Name
		{
			get {return name;}
			set { name = value;}
		}
		
		// Misc 
		
		public void AddQueryParam(string key, string value)
		{
			// A repeated key replaces the earlier value rather than adding a second pair.
			urlParams[key] = value;
		}
		
		public override string ToString()
		{
			return name;
		}
	}
}
