/*
 * Stores backup-agent configuration on top of an IAppSettings store and queries local SQL Server
 * instances. The constructor builds one SqlServerInstanceSettings over the store and shares it
 * between the configured-database store and the credential store. The user-defined instance list
 * feeds the resolver behind Instances. Update host and port are read from ClientConfig on every
 * access rather than kept in fields. GetDatabases and Test open a fresh connection on each call.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

using ralraRex.Hosts;

namespace ralraRex.BackupAgent 
{
	public class BackupAgentSettings :
		IBackupAgentSettings {
		private readonly IAppSettings _settings;

		public IAppSettings Settings {
			get { return _settings; }
		}

		private readonly ConfigDatabseStore _configDatabseStore;
		private readonly UserDefinedSqlServerInstances _userDefinedSqlServerInstances;
		private readonly ConfigAuthorization _configAuthorization;
		private readonly DatabaseResolver _databaseResolver;

		public BackupAgentSettings(IAppSettings settings) {
			_settings = settings;
			// The database store and the credential store below are both built over this same
			// object.
			var serverInstanceSettings = new SqlServerInstanceSettings(_settings);
			_configDatabseStore = new ConfigDatabseStore(serverInstanceSettings);
			_userDefinedSqlServerInstances = new UserDefinedSqlServerInstances(_settings);
			_configAuthorization = new ConfigAuthorization(serverInstanceSettings);
			_databaseResolver = new DatabaseResolver(_userDefinedSqlServerInstances);
		}

		public string UpdateHost {
			get {
				var clientConfig = ClientConfig.Read(_settings);
				return clientConfig.UpdateHost;
			}
			// Reads the whole client config, changes one field and writes it back; an unchanged
			// value skips the write, as the UpdatePort setter also does.
			set {
				var clientConfig = ClientConfig.Read(_settings);
				if (clientConfig.UpdateHost == value)
					return;
				clientConfig.UpdateHost = value;
				ClientConfig.Write(_settings, clientConfig);
			}
		}

		public int UpdatePort {
			get {
				var clientConfig = ClientConfig.Read(_settings);
				return clientConfig.UpdatePort;
			}
			set {
				var clientConfig = ClientConfig.Read(_settings);
				if (clientConfig.UpdatePort == value)
					return;
				clientConfig.UpdatePort = value;
				ClientConfig.Write(_settings, clientConfig);
			}
		}
		
		/// <summary>
		/// Resolved again on each get, so user-defined additions show up at once; resolution
		/// failures give an empty array.
		/// </summary>
		public SqlServerInstance[] Instances {
			get { return _databaseResolver.InstalledInstanes; }
		}

		public void AddUserDefinedInstance(SqlServerInstance instance) {
			_userDefinedSqlServerInstances.Add(instance.InstanceName);
		}

		/// <summary>
		/// Also clears the configured databases and the stored credentials kept for that instance.
		/// </summary>
		public void DeleteUserDefinedInstance(SqlServerInstance instance) {
			_userDefinedSqlServerInstances.Delete(instance.InstanceName);
			_configDatabseStore.Reset(instance);
			_configAuthorization.Reset(instance);
		}

		public bool GetSqlServerSecurity(SqlServerInstance instance, out SqlServerSecurity security) {
			return _configAuthorization.Get(instance, out security);
		}

		public void SetSqlServerSecurity(SqlServerInstance instance, SqlServerSecurity security) {
			_configAuthorization.Set(instance, security);
		}
		
		/// <summary>
		/// Connects to master, calls sp_MShasdbaccess and takes column 0 of each row as a database
		/// name, dropping names IsRestricted rejects; connection and SQL errors reach the caller.
		/// </summary>
		public SqlServerDatabase[] GetDatabases(SqlServerInstance instance, SqlServerSecurity security) {
			var connectionString = instance.ConnectionString(security);
			var result = new List<SqlServerDatabase>();
			using (var connection = new SqlConnection(connectionString)) {
				using (var command = new SqlCommand("sp_MShasdbaccess", connection)) {
					command.CommandType = System.Data.CommandType.StoredProcedure;
					connection.Open();
					using (var reader = command.ExecuteReader()) {
						while (reader.Read()) {
							var dbName = reader.GetString(0);
							var db = new SqlServerDatabase(dbName);
							if (!SqlServerDatabase.IsRestricted(db))
								result.Add(db);
						}
					}
				}
			}
			return result.ToArray();
		}

		public string[] ConfiguredDatabases(SqlServerInstance instance) {
			return _configDatabseStore.Get(instance);
		}

		/// <summary>
		/// The match is exact and case-sensitive: "Sales" already listed returns without writing,
		/// but "sales" is appended.
		/// </summary>
		public void AddConfiguredDatabase(SqlServerInstance instance, SqlServerDatabase database) {
			var databases = new List<string>(ConfiguredDatabases(instance));
			if (databases.Exists(db => database.Name == db))
				return;
			databases.Add(database.Name);
			_configDatabseStore.Set(instance, databases.ConvertAll(db => new SqlServerDatabase(db)).ToArray());
		}

		/// <summary>
		/// Removes every exact match and writes the list back even when nothing matched.
		/// </summary>
		public void DeleteConfiguredDatabase(SqlServerInstance instance, SqlServerDatabase database) {
			var databases = new List<string>(ConfiguredDatabases(instance));
			databases.RemoveAll(db => db == database.Name);
			_configDatabseStore.Set(instance, databases.ConvertAll(db => new SqlServerDatabase(db)).ToArray());
		}

		/// <summary>
		/// Returns normally or throws: bad credentials or an unreachable instance surface as
		/// exceptions from Open or ExecuteNonQuery.
		/// </summary>
		public void Test(SqlServerInstance instance, SqlServerSecurity security) {
			var connectionString = instance.ConnectionString(security);
			using (var connection = new SqlConnection(connectionString)) {
				using (var command = new SqlCommand("select 1", connection)) {
					connection.Open();
					command.ExecuteNonQuery();
				}
			}
		}
	}
}
