using System.Configuration;

namespace ralraRex.Hosts
{
    /// <summary>
    /// The appSettings of another program's configuration file (e.g. the download manager
    /// service's), opened by its path; a value set is saved to the file at once.
    /// </summary>
    public class XmlAppSettings : IAppSettings
    {
        private readonly Configuration _configuration;

        public XmlAppSettings(string fileName)
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = fileName };
            _configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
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
            var element = _configuration.AppSettings.Settings[key];
            return element == null ? null : element.Value;
        }

        public void SetValue(string key, string value)
        {
            var settings = _configuration.AppSettings.Settings;
            if (settings[key] == null)
                settings.Add(key, value);
            else
                settings[key].Value = value;
            _configuration.Save(ConfigurationSaveMode.Modified);
        }

        public void DeleteKey(string key)
        {
            _configuration.AppSettings.Settings.Remove(key);
            _configuration.Save(ConfigurationSaveMode.Modified);
        }
    }
}
