using System.Configuration;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The settings of the program in the appSettings of its configuration file; a value set is
	/// saved to the file at once.
	/// </summary>
	public class ConfigurationAppSettings : IAppSettings
	{
		private readonly Configuration _configuration;

		public ConfigurationAppSettings()
		{
			_configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
		}

		public string[] Keys
		{
			get { return _configuration.AppSettings.Settings.AllKeys; }
		}

		/// <summary>
		/// Null when the key is absent.
		/// </summary>
		public string GetValue(string key)
		{
			KeyValueConfigurationElement element = _configuration.AppSettings.Settings[key];
			return element == null ? null : element.Value;
		}

		public void SetValue(string key, string value)
		{
			KeyValueConfigurationCollection settings = _configuration.AppSettings.Settings;
			if (settings[key] == null)
				settings.Add(key, value);
			else
				settings[key].Value = value;
			Save();
		}

		public void DeleteKey(string key)
		{
			_configuration.AppSettings.Settings.Remove(key);
			Save();
		}

		private void Save()
		{
			_configuration.Save(ConfigurationSaveMode.Modified);
			ConfigurationManager.RefreshSection("appSettings");
		}
	}
}
