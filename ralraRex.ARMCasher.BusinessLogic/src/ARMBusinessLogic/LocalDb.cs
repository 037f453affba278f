/*
 * Opens a fresh connection from AppConfigManager.LocalConnectionString for every call, runs the
 * statement through Dapper, and disposes the connection before returning.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.ARMCommon.Config;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Запросы к локальной БД кассы (строки отображаются на объекты по именам столбцов).
    /// </summary>
    internal static class LocalDb
    {
        public static List<T> Query<T>(string sql, object param = null)
        {
            // All rows are read into a list before the using block closes the connection.
            using (SqlConnection connection = new SqlConnection(AppConfigManager.LocalConnectionString))
                return connection.Query<T>(sql, param).ToList();
        }

        public static int Execute(string sql, object param = null)
        {
            // Returns the affected row count that Dapper reports.
            using (SqlConnection connection = new SqlConnection(AppConfigManager.LocalConnectionString))
                return connection.Execute(sql, param);
        }
    }
}
