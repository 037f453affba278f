using System;
using System.Configuration;
using System.IO;
using ralraRex.ChangeLog;
using ralraRex.Rabbit.Configurations;
using ralraRex.Rest.Configurations;
using ralraRex.Serialization.Models;
using Xunit;

namespace ralraRex.ChangeLog.Tests
{
	public class ConfigurationTests
	{
		private const string SectionType = "System.Configuration.AppSettingsSection, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

		private static Configuration OpenConfiguration()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
			File.WriteAllText(path,
				"<?xml version=\"1.0\"?><configuration><configSections>" +
				"<section name=\"ChangeLog\" type=\"" + SectionType + "\"/>" +
				"<section name=\"ChangeLog.Rabbit.Writer\" type=\"" + SectionType + "\"/>" +
				"<section name=\"ChangeLog.Rest\" type=\"" + SectionType + "\"/>" +
				"</configSections>" +
				"<ChangeLog><add key=\"IsEnabled\" value=\"true\"/><add key=\"LogWriter\" value=\"Http\"/><add key=\"UseCompression\" value=\"true\"/><add key=\"CompressionMode\" value=\"Deflate\"/></ChangeLog>" +
				"<ChangeLog.Rabbit.Writer><add key=\"Host\" value=\"mq\"/><add key=\"Port\" value=\"5673\"/><add key=\"ExchangeName\" value=\"changelog\"/></ChangeLog.Rabbit.Writer>" +
				"<ChangeLog.Rest><add key=\"BaseAddress\" value=\"http://localhost:9000/\"/><add key=\"UseProxy\" value=\"true\"/><add key=\"ProxyPort\" value=\"3128\"/></ChangeLog.Rest>" +
				"</configuration>");
			return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = path }, ConfigurationUserLevel.None);
		}

		[Fact]
		public void SettingsAreReadFromTheirSectionsAndAbsentKeysKeepTheDefaults()
		{
			Configuration configuration = OpenConfiguration();

			var changeLog = new AppConfigChangeLogConfiguration(configuration, "ChangeLog");
			changeLog.Load();
			Assert.True(changeLog.IsEnabled);
			Assert.Equal(TypeLogWriter.Rest, changeLog.LogWriter);
			Assert.True(changeLog.UseCompression);
			Assert.Equal(CompressionMode.Deflate, changeLog.CompressionMode);
			Assert.False(changeLog.SelfTest);

			var rabbit = new AppConfigRabbitConfiguration(configuration, "ChangeLog.Rabbit.Writer");
			rabbit.Load();
			Assert.Equal("mq", rabbit.Host);
			Assert.Equal(5673, rabbit.Port);
			Assert.Equal("changelog", rabbit.ExchangeName);
			Assert.Equal("/", rabbit.VirtualHost);
			Assert.Equal(configuration.FilePath, rabbit.Source);

			var rest = new AppConfigRestConfiguration(configuration, "ChangeLog.Rest");
			rest.Load();
			Assert.Equal("http://localhost:9000/", rest.BaseAddress);
			Assert.True(rest.UseProxy);
			Assert.Equal(3128, rest.ProxyPort);

			var missing = new AppConfigRabbitConfiguration(configuration, "NoSuchSection");
			Assert.Throws<ConfigurationErrorsException>(() => missing.Load());
		}
	}
}
