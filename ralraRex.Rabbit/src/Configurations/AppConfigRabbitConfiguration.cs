using System;
using System.Configuration;
using System.Globalization;

namespace ralraRex.Rabbit.Configurations
{
	/// <summary>
	/// Broker settings read from an appSettings-style section of the program's configuration file
	/// (keys Host, Port, VirtualHost, User, Password, ExchangeName, QueueName). A key that is
	/// absent keeps its default; a section that is missing or holds no key (declared but not
	/// written) is a configuration error.
	/// </summary>
	public class AppConfigRabbitConfiguration : EmptyRabbitConfiguration
	{
		private readonly Configuration configuration;
		private readonly string sectionName;

		public AppConfigRabbitConfiguration(string sectionName)
			: this(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal), sectionName)
		{
		}

		public AppConfigRabbitConfiguration(Configuration configuration, string sectionName)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			if (sectionName == null)
				throw new ArgumentNullException("sectionName");
			this.configuration = configuration;
			this.sectionName = sectionName;
			Source = configuration.FilePath;
		}

		protected Configuration Configuration
		{
			get { return configuration; }
		}

		public string SectionName
		{
			get { return sectionName; }
		}

		public override void Load()
		{
			base.Load();
			AppSettingsSection section = configuration.GetSection(sectionName) as AppSettingsSection;
			// A section written in the program's file is not "present" in the per-user view that
			// merges it, so an empty section counts as missing.
			if (section == null || section.Settings.Count == 0)
				throw new ConfigurationErrorsException(string.Format(
					"Нет настроек RabbitMQ: секция '{0}' файла конфигурации программы отсутствует или пуста", sectionName));
			Host = Read(section, "Host", Host);
			string port = Read(section, "Port", null);
			if (port != null)
				Port = int.Parse(port, CultureInfo.InvariantCulture);
			VirtualHost = Read(section, "VirtualHost", VirtualHost);
			User = Read(section, "User", User);
			Password = Read(section, "Password", Password);
			ExchangeName = Read(section, "ExchangeName", ExchangeName);
			QueueName = Read(section, "QueueName", QueueName);
		}

		protected static string Read(AppSettingsSection section, string key, string defaultValue)
		{
			KeyValueConfigurationElement element = section.Settings[key];
			return element == null ? defaultValue : element.Value;
		}
	}
}
