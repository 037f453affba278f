/*
 * Keeps named string settings in the EVOTOR_ENVIRONMENT table of a SQL Server database and reads
 * the database's current rowversion counter. Each call opens and disposes its own connection from
 * the provider's connection string, so calls share no connection state. Without a provider, the
 * process-wide current provider is used.
 */
using Dapper;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;

namespace ralraRex.Evotor.Exchange
{
    public class EvotorEnvironment : IEvotorEnvironment
    {
        private readonly IConnectionStringProvider connectionStringProvider;

        public EvotorEnvironment(IConnectionStringProvider connectionStringProvider = null)
        {
            this.connectionStringProvider = connectionStringProvider ?? MetaData.Server.ConnectionStringProvider.Current;
        }

        public string GetValue(string key)
        {
            using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // Returns null when no row has the key; Dapper throws if more than one row
                // matches.
                return connection.QuerySingleOrDefault<string>(@"SELECT VALUE FROM dbo.EVOTOR_ENVIRONMENT WHERE [KEY] = @key", new { key });
            }
        }

        public void SetValue(string key, string value)
        {
            using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // Updates the row for the key if it exists, otherwise inserts a new one.
                connection.Execute(@"
IF EXISTS (SELECT * FROM dbo.EVOTOR_ENVIRONMENT WHERE [KEY] = @key)
    UPDATE dbo.EVOTOR_ENVIRONMENT SET
        VALUE = @value
    WHERE 
        [KEY] = @key
ELSE
    INSERT INTO dbo.EVOTOR_ENVIRONMENT (
        [KEY],
        VALUE)
    VALUES (
        @key,
        @value)", new { key, value });
            }
        }

        public long GetLastDatabaseTimestamp()
        {
            using (var connection = new SqlConnection(connectionStringProvider.ConnectionString))
            {
                // @@DBTS is the last rowversion value issued in this database; the exporter saves
                // it per store as the watermark for later change-only exports.
                return connection.QuerySingle<long>(@"SELECT CAST(@@dbts AS bigint)");
            }
        }
    }
}
