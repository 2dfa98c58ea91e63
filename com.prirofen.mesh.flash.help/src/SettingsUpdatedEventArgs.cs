namespace com.prirofen.mesh.flash.help
{
	/// <summary>
	/// Carries the settings edited in PreferencesForm to FlashHelpPanel.
	/// </summary>
	public class SettingsUpdatedEventArgs
	{
		private ApplicationSettings settings;

		public SettingsUpdatedEventArgs(ApplicationSettings settings)
		{
			this.settings = settings;
		}

		public ApplicationSettings Settings
		{
			get 
			{
				return this.settings;
			}
		}
	}
}
