/*
 * Reads the program's configuration as set up for the test run. The main connection string is
 * decrypted and tagged with the Windows user in its application name. The COD string is taken as
 * written, and the application-server URL ends with a slash.
 */
using System;
using System.Data.SqlClient;
using ralraRex.Common.ConfigSystem;
using Xunit;

namespace ralraRex.Common.Tests
{
	public class ConfigurationTests
	{
		[Fact]
		public void ConnectionStringIsDecryptedAndNamesTheUser()
		{
			// Parsing with SqlConnectionStringBuilder also shows that the decrypted text is a
			// valid connection string.
			var builder = new SqlConnectionStringBuilder(Configuration.ConnectionString);

			Assert.Equal("dbhost", builder.DataSource);
			Assert.Equal("ralraRex", builder.InitialCatalog);
			// The application name ends with the current user in parentheses.
			Assert.EndsWith(" (" + Environment.UserName + ")", builder.ApplicationName);
			// A value without the marker is taken as it stands, and gets no user.
			Assert.Equal("Data Source=codhost;Initial Catalog=cod", Configuration.ConnectionStringCod);
		}

		[Fact]
		public void AppServerUrlEndsWithSlash()
		{
			Assert.Equal("tcp://localhost:8085/", Configuration.Instance.AppServerUrl);
		}
	}
}
