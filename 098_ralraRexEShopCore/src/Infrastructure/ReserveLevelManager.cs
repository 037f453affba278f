/*
 * Finds the next reserve level for an order. A stored procedure returns the reserve stores for the
 * order's delivery point, and rows at or below previousLevel are dropped. The first remaining row
 * fixes the level and contractor, and every store at that level is collected; the result is null
 * when none remain.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.EShop.Interfaces.Interfaces.Reserve;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.Core.Infrastructure
{
    public class ReserveLevelManager : IReserveLevelManager
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public ReserveLevelManager(IConnectionStringProvider connectionStringProvider = null)
        {
            // A null provider falls back to ConnectionStringProvider.Current.
            _connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public ReserveLevel GetNextLevel(int previousLevel, IOrder order)
        {
            if (order == null)
                throw new ArgumentNullException("order");

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                var storesInDeliveryPoint =
                    connection.Query("dbo.USP_EShopGetReserveStores", new { order.IdDeliveryPoint }, commandType: CommandType.StoredProcedure).ToList();

                storesInDeliveryPoint =
                    storesInDeliveryPoint
                        .Where(o => o.Level > previousLevel)
                        .ToList();

                if (storesInDeliveryPoint.Count == 0)
                    return null;

                // Rows are not sorted here, so the chosen level is the first row's in the
                // procedure's returned order; every row sharing that Level contributes its
                // IdStore.
                var levelStoreIds =
                    storesInDeliveryPoint
                        .Where(o => o.Level == storesInDeliveryPoint[0].Level)
                        .Select(o => o.IdStore)
                        .Cast<Guid>()
                        .ToList();

                return new ReserveLevel((int)storesInDeliveryPoint[0].Level, (Guid)storesInDeliveryPoint[0].IdContractor, levelStoreIds);
            }
        }
    }
}
