using System;
using System.Configuration;
using ralraRex.ChangeLog.Mongo.Interfaces;

namespace ralraRex.ChangeLog.Mongo
{
	/// <summary>
	/// MongoDB settings of the change log, read from the "ChangeLog.Mongo" appSettings-style
	/// section of the program's configuration file (keys ConnectionString, DatabaseName,
	/// CollectionName). A key that is absent keeps its default (a server on this computer,
	/// database ChangeLog, collection LogRecords).
	/// </summary>
	public class AppConfigMongoConfiguration : IMongoConfiguration
	{
		public const string DefaultSectionName = "ChangeLog.Mongo";

		private readonly Configuration configuration;
		private readonly string sectionName;

		public AppConfigMongoConfiguration()
			: this(DefaultSectionName)
		{
		}

		public AppConfigMongoConfiguration(string sectionName)
			: this(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal), sectionName)
		{
		}

		public AppConfigMongoConfiguration(Configuration configuration, string sectionName)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			if (sectionName == null)
				throw new ArgumentNullException("sectionName");
			this.configuration = configuration;
			this.sectionName = sectionName;
			Source = configuration.FilePath;
			ConnectionString = "mongodb://localhost:27017";
			DatabaseName = "ChangeLog";
			CollectionName = "LogRecords";
		}

		public string Source { get; set; }

		public string ConnectionString { get; set; }

		public string DatabaseName { get; set; }

		public string CollectionName { get; set; }

		public void Load()
		{
			AppSettingsSection section = configuration.GetSection(sectionName) as AppSettingsSection;
			if (section == null)
				return;
			ConnectionString = Read(section, "ConnectionString", ConnectionString);
			DatabaseName = Read(section, "DatabaseName", DatabaseName);
			CollectionName = Read(section, "CollectionName", CollectionName);
		}

		private static string Read(AppSettingsSection section, string key, string defaultValue)
		{
			KeyValueConfigurationElement element = section.Settings[key];
			return element == null ? defaultValue : element.Value;
		}
	}
}
