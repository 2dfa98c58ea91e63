namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// Carries the text of the args file, the arguments of a second launch joined by newlines, to
	/// the UI thread.
	/// </summary>
	public class CommandLineEventArgs
	{
		private string args;

		public CommandLineEventArgs(string args)
		{
			this.args = args;
		}

		public string Args
		{
			get 
			{
				return this.args;
			}
		}
	}
}
