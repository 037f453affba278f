using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using ralraRex.CommonEx;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty.PCX
{
    /// <summary>
    /// Журнал запросов кассы к процессингу программ лояльности (PCX_QUERY_LOG): по нему видно,
    /// какие программы (и с каким клиентом) участвовали в чеке.
    /// </summary>
    public class PCX_QUERY_LOG_BL
    {
        private const string ProgsSql =
            "SELECT DISTINCT CLIENT_ID_TYPE, CLIENT_ID FROM PCX_QUERY_LOG WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal";

        /// <summary>Программы лояльности чека: вид программы и клиент в ней (первый записанный).</summary>
        public Dictionary<LoyaltyType, string> GetLoyaltyProgsByCheque(Guid idChequeGlobal, ServerType serverType)
        {
            string connectionString = serverType == ServerType.Local ? MultiServerBL.ClientConnectionString : MultiServerBL.ServerConnectionString;
            var result = new Dictionary<LoyaltyType, string>();
            using (var connection = new SqlConnection(connectionString))
            {
                foreach (var row in connection.Query<PCX_CHEQUE>(ProgsSql, new { idChequeGlobal }))
                {
                    var type = (LoyaltyType)row.CLIENT_ID_TYPE;
                    if (!result.ContainsKey(type))
                        result.Add(type, row.CLIENT_ID);
                }
            }
            return result;
        }
    }
}
