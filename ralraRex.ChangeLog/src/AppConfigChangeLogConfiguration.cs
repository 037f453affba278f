using System;
using System.Configuration;
using ralraRex.Serialization.Models;

namespace ralraRex.ChangeLog
{
	/// <summary>
	/// Change log settings read from the "ChangeLog" appSettings-style section of the program's
	/// configuration file (keys IsEnabled, SelfTest, LogWriter, UseCompression, CompressionMode).
	/// A key that is absent keeps its default.
	/// </summary>
	public class AppConfigChangeLogConfiguration : EmptyChangeLogConfiguration
	{
		public const string DefaultSectionName = "ChangeLog";

		private readonly Configuration configuration;
		private readonly string sectionName;

		public AppConfigChangeLogConfiguration()
			: this(DefaultSectionName)
		{
		}

		public AppConfigChangeLogConfiguration(string sectionName)
			: this(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal), sectionName)
		{
		}

		public AppConfigChangeLogConfiguration(Configuration configuration, string sectionName)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			if (sectionName == null)
				throw new ArgumentNullException("sectionName");
			this.configuration = configuration;
			this.sectionName = sectionName;
			Source = configuration.FilePath;
		}

		public override void Load()
		{
			base.Load();
			AppSettingsSection section = configuration.GetSection(sectionName) as AppSettingsSection;
			if (section == null)
				return;
			string value;
			if ((value = Read(section, "IsEnabled")) != null)
				IsEnabled = bool.Parse(value);
			if ((value = Read(section, "SelfTest")) != null)
				SelfTest = bool.Parse(value);
			if ((value = Read(section, "LogWriter")) != null)
				LogWriter = (TypeLogWriter)Enum.Parse(typeof(TypeLogWriter), value, true);
			if ((value = Read(section, "UseCompression")) != null)
				UseCompression = bool.Parse(value);
			if ((value = Read(section, "CompressionMode")) != null)
				CompressionMode = (CompressionMode)Enum.Parse(typeof(CompressionMode), value, true);
		}

		private static string Read(AppSettingsSection section, string key)
		{
			KeyValueConfigurationElement element = section.Settings[key];
			return element == null ? null : element.Value;
		}
	}
}
