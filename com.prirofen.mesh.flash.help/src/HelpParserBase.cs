namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// Abstract class used to derive specifici flash help parsers.
	/// </summary>
	public abstract class HelpParserBase
	{
		/// <summary>
		/// Builds the whole table of contents and returns its root.
		/// </summary>
		public abstract FlashTOCTreeNode Parse();
	}
}
