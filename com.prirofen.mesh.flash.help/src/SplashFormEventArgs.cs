/*
 * Carries one message string, set at construction and read through Message.
 */
namespace com.prirofen.mesh.flash.help
{
	public class SplashFormEventArgs
	{
		private string message;

		public SplashFormEventArgs(string message)
		{
			this.message = message;
		}

		public string Message
		{
			get 
			{
				return this.message;
			}
		}
	}
}
