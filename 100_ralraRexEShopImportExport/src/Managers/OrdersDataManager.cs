/*
 * Reads online-shop orders, their items and persons from SQL Server with Dapper. Each method opens
 * its own connection from the current connection string and maps columns to model properties
 * through the AS aliases. GetOrders selects the changed orders, and the per-order methods take the
 * internal order guid that GetOrders returns as PrinoToId.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Models.Orders;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.ImportExport.Managers
{
    /// <summary>
    /// Заказы интернет-магазина для выгрузки статусов на сайт: заказы, изменённые после отметки
    /// времени базы, их строки и покупатели.
    /// </summary>
    public class OrdersDataManager : IOrdersDataManager
    {
        public List<Order> GetOrders(long databaseTimestamp)
        {
            // Orders without EXTERNAL_ID are skipped, and the external id fills both Id and
            // Number. The rowversion is compared with the stamp cast to timestamp and is returned
            // as a bigint VersionNumber.
            const string sql = @"
SELECT
    o.ID_ESHOP_ORDER AS PrinoToId,
    o.EXTERNAL_ID AS Id,
    o.EXTERNAL_ID AS Number,
    CAST(o.TIMESTAMP AS bigint) AS VersionNumber,
    o.SUM AS Sum,
    o.COMMENT AS Comment,
    o.STATUS AS Status,
    o.MANAGER_NAME AS ManagerName
FROM
    dbo.ESHOP_ORDER o
WHERE
    o.EXTERNAL_ID IS NOT NULL AND
    o.TIMESTAMP > CAST(@databaseTimestamp AS timestamp)";
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // The command timeout here is 600 seconds; the two per-order queries keep the
                // default timeout.
                return conn.Query<Order>(sql, new { databaseTimestamp }, commandTimeout: 600).ToList();
            }
        }

        public List<Person> GetOrderPersons(Guid orderId)
        {
            const string sql = @"
SELECT
    p.EXTERNAL_ID AS Id,
    p.NAME AS Name,
    p.FULL_NAME AS FullName,
    p.PHONE AS Phone,
    p.ADDRESS AS Address,
    p.EMAIL AS Email,
    p.ID_ESHOP_REGIONS_GLOBAL AS IdRegion
FROM
    dbo.ESHOP_PERSON p
WHERE
    p.ID_ESHOP_ORDER = @orderId";
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                return conn.Query<Person>(sql, new { orderId }).ToList();
            }
        }

        public List<OrderItem> GetOrderItems(Guid orderId)
        {
            // The item id is returned as text, and Sum is computed in SQL as price times quantity:
            // a quantity of 2.5 at a price of 120 gives 300.
            const string sql = @"
SELECT
    CAST(i.ID_P_LIST_GOODS_ITEM AS varchar(36)) AS Id,
    i.PRICE AS Price,
    i.QUANTITY AS DecimalQuantity,
    i.PRICE * i.QUANTITY AS Sum
FROM
    dbo.ESHOP_ORDER_ITEM i
WHERE
    i.ID_ESHOP_ORDER = @orderId";
            using (var conn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                return conn.Query<OrderItem>(sql, new { orderId }).ToList();
            }
        }
    }
}
