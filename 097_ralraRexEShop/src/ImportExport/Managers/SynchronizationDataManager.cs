using System.Data.SqlClient;
using Dapper;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.ImportExport.Managers
{
    /// <summary>
    /// Менеджер для получения актуальной информации для синхронизации
    /// </summary>
    public class SynchronizationDataManager
    {
        /// <summary>
        /// Получить время актуальности базы (dbts).
        /// </summary>
        /// <returns>Время актуальности базы (dbts).</returns>
        public long GetLastDatabaseTimestamp()
        {
            long dbts;
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // @@dbts is the database's current rowversion marker, read as bigint so later
                // syncs can compare change markers numerically.
                dbts = connection.QuerySingle<long>("SELECT CAST(@@dbts AS bigint)");
            }
            return dbts;
        }
    }
}
