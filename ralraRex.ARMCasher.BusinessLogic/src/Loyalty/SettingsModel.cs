/*
 * Reads all loyalty program settings from the database chosen by server type, sorted by name.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.ARMCommon;
using ralraRex.CommonEx;

namespace ralraRex.Loyalty
{
    /// <summary>
    /// Программы лояльности сети из таблицы LOYALTY_SETTINGS выбранной БД.
    /// </summary>
    public class SettingsModel : IBaseModel
    {
        private const string Sql =
            "SELECT ID_LOYALTY_SETTINGS_GLOBAL, NAME, LOYALTY_TYPE, IS_ENABLED, SETTINGS FROM LOYALTY_SETTINGS ORDER BY NAME";

        /// <summary>
        /// Gets the connection string through MultiServerBL for the given server type. Dapper opens
        /// the closed connection and maps columns onto LoyaltySettings by name, and the using block
        /// disposes the connection. An empty table gives an empty list.
        /// </summary>
        public List<LoyaltySettings> List(ServerType serverType)
        {
            string connectionString = MultiServerBL.GetDataService(serverType).ConnectionString;
            using (SqlConnection connection = new SqlConnection(connectionString))
                return connection.Query<LoyaltySettings>(Sql).ToList();
        }
    }
}
