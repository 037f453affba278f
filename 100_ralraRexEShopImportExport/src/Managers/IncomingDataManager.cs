/*
 * Reads and flags rows of ESHOP_INCOMING_DATA through Dapper, opening a new connection from the
 * current connection string for each call. GetData returns rows whose PARSING_COMPETITION_STATUS
 * is null or anything other than 1. UpdateStatus sets that status to 1 for one Id, which drops the
 * row from later GetData results. Both commands allow 600 seconds.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Models.IncomingData;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.ImportExport.Managers
{
    public class IncomingDataManager : IIncomingDataManager
    {
        public IEnumerable<IncomingData> GetData()
        {
            const string query = @"
SELECT
    ID_ESHOP_INCOMING_DATA AS Id,
    DATA AS Data
FROM
    dbo.ESHOP_INCOMING_DATA
WHERE
    (PARSING_COMPETITION_STATUS IS NULL OR PARSING_COMPETITION_STATUS <> 1)";
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                return conn.Query<IncomingData>(query, commandTimeout: 600);
        }

        public void UpdateStatus(Guid id)
        {
            const string query = @"
UPDATE
    dbo.ESHOP_INCOMING_DATA
SET
    PARSING_COMPETITION_STATUS = 1
WHERE
    ID_ESHOP_INCOMING_DATA = @id";
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                conn.Execute(query, new { id }, commandTimeout: 600);
        }
    }
}
