/*
 * Reads a store's EDM_SENDING_TYPE from dbo.STORE by the store's global id and returns it as a
 * StoreSendingType. Each call opens a fresh connection from the connection string provider.
 */
using System;
using System.Data.SqlClient;
using Dapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.EDM.Data.Managers
{
    public class StoreDataManager : IStoreDataManager
    {
        private readonly IConnectionStringProvider connectionStringProvider;

        public StoreDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public StoreSendingType GetSendingTypeByStoreId(Guid storeId)
        {
            int sendingType;

            using (var connection = new SqlConnection(this.connectionStringProvider.ConnectionString))
            {
                // When no store has this id, QueryFirstOrDefault<int> returns 0. The method then
                // returns 0 cast to StoreSendingType rather than throwing.
                sendingType = connection.QueryFirstOrDefault<int>(@"
                SELECT 
                    EDM_SENDING_TYPE 
                FROM 
                    dbo.STORE
                WHERE 
                    ID_STORE_GLOBAL = @storeId", new { storeId = storeId });
            }

            return (StoreSendingType)sendingType;
        }
    }
}
