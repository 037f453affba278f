/*
 * Checks e-shop orders against the stock reserve in SQL Server. The connection string comes from
 * an injected provider or, when none is given, from ConnectionStringProvider.Current. Each method
 * opens its own connection: one sums missing quantities per product name, one runs the
 * recalculation procedure, and one reads the order status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Assembler.Data.DataManagers
{
    public class EShopOrderValidatorDataManager : IEShopOrderValidatorDataManager
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public EShopOrderValidatorDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            // A null argument falls back to the shared current provider. The connection string
            // itself is read from the provider on each call, not stored.
            _connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        /// <summary>
        /// Возвращает словарь со списком отсутствующих позиций заказа.
        /// В качестве ключей словаря используются наименования препаратов.
        /// </summary>
        /// <param name="idOrder"></param>
        /// <returns></returns>
        public IDictionary<string, int> GetLostReserve(Guid idOrder)
        {
            IDictionary<string, int> items;
            using (var db = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                db.OpenConnection();

                items = db.Query("USP_ESHOP_ORDER_CHECK_RESERVE", new
                           {
                               idOrder,
                           },
                               commandType: System.Data.CommandType.StoredProcedure
                           )
                .GroupBy(row => (string) row.NAME, rows => (int) rows.LOST)
                .Select(row => new { Name = row.Key, Lost = row.Sum() })
                .ToDictionary(a => a.Name, a => a.Lost);
            }
            return items;
        }

        /// <summary>
        /// Выполняет USP_ESHOP_ORDER_RECALCULATE_LOSTS.
        /// </summary>
        /// <param name="idOrder"></param>
        public void RecalculateOrderWithLosts(Guid idOrder)
        {
            using (var db = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                db.OpenConnection();
                // Any rows the procedure returns are discarded; only its effect on the database
                // matters.
                db.Query("USP_ESHOP_ORDER_RECALCULATE_LOSTS", new
                {
                    idOrder,
                },
                            commandType: System.Data.CommandType.StoredProcedure
                        );
            }
        }

        /// <summary>
        /// Возвращает статус документа.
        /// </summary>
        /// <param name="idOrder"></param>
        /// <returns></returns>
        public int GetStatus(Guid idOrder)
        {
            int status;

            using (var db = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                db.OpenConnection();
                // QuerySingle throws when the order has no row, so a missing id fails rather than
                // giving 0.
                status = db.QuerySingle<int>("SELECT eo.STATUS FROM dbo.ESHOP_ORDER AS eo WHERE eo.ID_ESHOP_ORDER = @id", new
                {
                    id = idOrder,
                });
            }
            return status;
        }
    }
}
