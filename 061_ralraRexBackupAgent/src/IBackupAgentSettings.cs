/*
 * Contract for reading and changing the agent's settings. It covers the update host and port, the
 * SQL Server instances, per-instance credentials and configured databases, a live database listing
 * and a connection test.
 */
namespace ralraRex.BackupAgent 
{
	public interface IBackupAgentSettings {
		string UpdateHost { get; set; }
		int UpdatePort { get; set; }

		SqlServerInstance[] Instances { get; }
		void AddUserDefinedInstance(SqlServerInstance instance);
		void DeleteUserDefinedInstance(SqlServerInstance instance);
		bool GetSqlServerSecurity(SqlServerInstance instance, out SqlServerSecurity security);
		void SetSqlServerSecurity(SqlServerInstance instance, SqlServerSecurity security);
		SqlServerDatabase[] GetDatabases(SqlServerInstance instance, SqlServerSecurity security);
		string[] ConfiguredDatabases(SqlServerInstance instance);
		void AddConfiguredDatabase(SqlServerInstance instance, SqlServerDatabase database);
		void DeleteConfiguredDatabase(SqlServerInstance instance, SqlServerDatabase database);
		void Test(SqlServerInstance instance, SqlServerSecurity security);
	}
}
