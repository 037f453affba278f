/*
 * Data access for replication session telemetry, made through Dapper stored procedure calls on the
 * shared ReplicationConnection; both calls use a 120-second timeout.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Linq;

using Dapper;

using ralraRex.MetaData.Core;
using ralraRex.Replication;

namespace ReplicationUI.Telemetry
{
    public class ReplicationSessionTelemetryBl
    {
        /// <summary>
        /// Загружаем телеметрию
        /// </summary>
        public static List<REPLICATION_SESSION_TELEMETRY> LoadList(XDocument queryParams)
        {
            // The XDocument is sent as one parameter named queryParams, the name taken from the
            // anonymous object's property; AsList turns Dapper's result into a List.
            return ReplicationConnection.Connection.Query<REPLICATION_SESSION_TELEMETRY>("PL_REPLICATION_SESSION_TELEMETRY", new { queryParams }, commandType: CommandType.StoredProcedure, commandTimeout: 120).AsList();
        }

        /// <summary>
        /// Пересчитать телеметрию
        /// </summary>
        public static void RecalcTelemetry(XDocument queryParams)
        {
            // The aggregator procedure is called with no parameters.
            ReplicationConnection.Connection.Query<REPLICATION_SESSION_TELEMETRY>("REPL_REPLICATION_LOG2_AGGREGATOR_UPDATE", null, commandType: CommandType.StoredProcedure, commandTimeout: 120);
            
        }
    }
}
