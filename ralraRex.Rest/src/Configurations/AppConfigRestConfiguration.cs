/*
 * Fills the REST settings from a named section of a Configuration object. The one-argument
 * constructor opens the program's configuration as merged for the current user, with roaming and
 * local user files included.
 */
using System;
using System.Configuration;
using System.Globalization;

namespace ralraRex.Rest.Configurations
{
	/// <summary>
	/// REST service settings read from an appSettings-style section of the program's configuration
	/// file (keys BaseAddress, User, Password, UseProxy, ProxyAddress, ProxyPort, ProxyUser,
	/// ProxyPassword). A key that is absent keeps its default; a missing section keeps them all.
	/// </summary>
	public class AppConfigRestConfiguration : EmptyRestConfiguration
	{
		private readonly Configuration configuration;
		private readonly string sectionName;

		public AppConfigRestConfiguration(string sectionName)
			: this(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal), sectionName)
		{
		}

		public AppConfigRestConfiguration(Configuration configuration, string sectionName)
		{
			if (configuration == null)
				throw new ArgumentNullException("configuration");
			if (sectionName == null)
				throw new ArgumentNullException("sectionName");
			this.configuration = configuration;
			this.sectionName = sectionName;
			// Source records the path of the configuration file the settings come from.
			Source = configuration.FilePath;
		}

		public string SectionName
		{
			get { return sectionName; }
		}

		public override void Load()
		{
			// The base Load runs first, so its values are the ones that absent keys keep.
			base.Load();
			// A section that is missing or is not an appSettings section leaves every value as the
			// base set it.
			AppSettingsSection section = configuration.GetSection(sectionName) as AppSettingsSection;
			if (section == null)
				return;
			BaseAddress = Read(section, "BaseAddress", BaseAddress);
			User = Read(section, "User", User);
			Password = Read(section, "Password", Password);
			string useProxy = Read(section, "UseProxy", null);
			if (useProxy != null)
				UseProxy = bool.Parse(useProxy);
			ProxyAddress = Read(section, "ProxyAddress", ProxyAddress);
			string proxyPort = Read(section, "ProxyPort", null);
			if (proxyPort != null)
				ProxyPort = int.Parse(proxyPort, CultureInfo.InvariantCulture);
			ProxyUser = Read(section, "ProxyUser", ProxyUser);
			ProxyPassword = Read(section, "ProxyPassword", ProxyPassword);
		}

		private static string Read(AppSettingsSection section, string key, string defaultValue)
		{
			KeyValueConfigurationElement element = section.Settings[key];
			return element == null ? defaultValue : element.Value;
		}
	}
}
