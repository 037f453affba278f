/*
 * Small Dapper helper for the cash register's database and the pharmacy server's database,
 * choosing the connection string by ServerType. Each call opens its own connection, runs the SQL
 * with the given parameters and disposes the connection.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Запросы к БД кассы (ServerType.Local) или сервера аптеки (ServerType.Server); для Both —
    /// сначала к серверу, затем к кассе. Строки отображаются на объекты по именам столбцов.
    /// </summary>
    internal static class ArmDb
    {
        public static string ConnectionString(ServerType serverType)
        {
            // Any value other than Local, including Both, selects the server connection string.
            return serverType == ServerType.Local ? MultiServerBL.ClientConnectionString : MultiServerBL.ServerConnectionString;
        }

        public static List<T> Query<T>(ServerType serverType, string sql, object param = null)
        {
            // Reads with Both go to the local database only.
            return QueryConnection<T>(ConnectionString(serverType == ServerType.Both ? ServerType.Local : serverType), sql, param);
        }

        public static List<T> QueryConnection<T>(string connectionString, string sql, object param = null)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
                return connection.Query<T>(sql, param).ToList();
        }

        public static int Execute(ServerType serverType, string sql, object param = null)
        {
            if (serverType == ServerType.Both)
            {
                // The server runs first, then the local database. The returned count is the local
                // one, and if the server call throws, the local call never runs.
                Execute(ServerType.Server, sql, param);
                return Execute(ServerType.Local, sql, param);
            }
            using (SqlConnection connection = new SqlConnection(ConnectionString(serverType)))
                return connection.Execute(sql, param);
        }
    }
}
