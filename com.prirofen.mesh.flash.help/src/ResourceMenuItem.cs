namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// A Go menu entry read from config/resources.xml. An item's Url opens when it is activated; a
	/// folder has no Url and holds its entries as a submenu.
	/// </summary>
	public class ResourceMenuItem : TD.SandBar.MenuButtonItem
	{
		private string url;

		public ResourceMenuItem(string text) : base(text)
		{
		}

		public string Url
		{
			get 
			{
				return this.url;
			}
			set
			{
				this.url = value;
			}
		}
	}
}
