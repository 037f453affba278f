/*
 * Keeps string settings as key/value rows in dbo.EDM_ENVIRONMENT, and each call opens its own
 * connection from the connection string provider.
 */
using System.Data.SqlClient;
using Dapper;
using ralraRex.EDM.Data.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.EDM.Data.Managers
{
    public class EnvironmentDataManager : IEnvironmentDataManager
    {
        private readonly IConnectionStringProvider connectionStringProvider;

        public EnvironmentDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public string GetValue(string key)
        {
            string value;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // Gives null both when no row has the key and when its VALUE is NULL, so a caller
                // cannot tell these two cases apart.
                value = connection.QueryFirstOrDefault<string>(@"SELECT VALUE FROM dbo.EDM_ENVIRONMENT WHERE [KEY] = @key", new { key = key });
            }

            return value;
        }

        public void SetValue(string key, string value)
        {
            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // Updates the row of an existing key and inserts one otherwise, so repeated calls
                // with the same key leave a single row holding the last value.
                connection.Execute(@"
                IF EXISTS (SELECT 1 FROM dbo.EDM_ENVIRONMENT WHERE [KEY] = @key)
                    UPDATE dbo.EDM_ENVIRONMENT SET VALUE = @value WHERE [KEY] = @key
                ELSE
                    INSERT INTO dbo.EDM_ENVIRONMENT ([KEY], VALUE) VALUES (@key, @value)", new { key = key, value = value });
            }
        }
    }
}
