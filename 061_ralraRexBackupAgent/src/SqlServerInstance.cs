/*
 * Names a SQL Server instance on the local machine and builds connection strings to it from a
 * SqlServerSecurity. Default-instance detection is shared with DatabaseResolver.
 */
using System;
using System.Data.SqlClient;

namespace ralraRex.BackupAgent {
	[Serializable]
	public class SqlServerInstance {
		public const string DefaultInstanceName = "MSSQLSERVER";

		private readonly string _instanceName;

		public string InstanceName {
			get { return _instanceName; }
		}

		public string Description {
			get { return IsDefault ? "По умолчанию" : _instanceName; }
		}

		public SqlServerInstance(string name) {
			_instanceName = name;
		}

		public string DataSource {
			get {
				// Always local: the default instance gives ".", and a named instance such as
				// SQLEXPRESS gives ".\SQLEXPRESS".
				return string.Format(".{0}", IsDefault ? string.Empty : string.Format("\\{0}", _instanceName));
			}
		}

		public bool IsDefault {
			get { return IsDefaultInstance(_instanceName); }
		}

		/// <summary>
		/// Throws for credentials that IsEmpty reports. A null user or password becomes an empty
		/// string in the builder.
		/// </summary>
		public string ConnectionString(SqlServerSecurity security, string database) {
			if (SqlServerSecurity.IsEmpty(security))
				throw new ArgumentException("security is empty");
			var builder = new SqlConnectionStringBuilder {
				DataSource = DataSource,
				InitialCatalog = database,
				IntegratedSecurity = security.IntegratedSecurity,
				UserID = security.UserId ?? string.Empty,
				Password = security.Password ?? string.Empty
			};
			return builder.ConnectionString;
		}

		public string ConnectionString(SqlServerSecurity security) {
			return ConnectionString(security, "master");
		}

		public string ConnectionString(SqlServerSecurity security, SqlServerDatabase database) {
			return ConnectionString(security, database.Name);
		}

		/// <summary>
		/// Null or empty names are not default. "MSSQLSERVER" in any letter case and "." are both
		/// default, so both spellings name the same instance when lists are merged.
		/// </summary>
		public static bool IsDefaultInstance(string instanceName) {
			if (string.IsNullOrEmpty(instanceName))
				return false;
			return instanceName.Equals(DefaultInstanceName, StringComparison.InvariantCultureIgnoreCase) || instanceName == ".";
		}
	}
}
