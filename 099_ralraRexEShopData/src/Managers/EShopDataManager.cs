/*
 * Reads and writes online shop data in SQL Server through Dapper. Every method opens its own
 * connection from the same connection string provider and disposes it before returning, so nothing
 * stays open between calls and no order of calls is needed. Store links are added, removed and
 * moved between regions with inline SQL. Whole-shop loading and saving go through stored
 * procedures. A separate query lists the replication codes of nodes that take part in the shop.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using System.Collections.Generic;

namespace ralraRex.EShop.Data.Managers
{
    public class EShopDataManager : IEShopDataManager
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        /// <summary>
        /// When no provider is passed, the shared ConnectionStringProvider.Current is used. Its
        /// string is read again on every later call.
        /// </summary>
        public EShopDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            this._connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
            using (var conn = new SqlConnection(this._connectionStringProvider.ConnectionString))
            {
                // Building a SqlConnection only parses the string, so Source is filled without
                // contacting the server.
                this.Source = string.Format("{0}/{1}", conn.DataSource, conn.DataSource);
            }
        }

        public string Source { get; private set; }

        /// <summary>
        /// Добавляет магазин с указанным регионом.
        /// </summary>
        /// <param name="idStore">ID магазина</param>
        /// <param name="idRegion">ID курьерской службы</param>
        public void AddStore(Guid idStore, Guid idRegion)
        {
            using (var conn = new SqlConnection(this._connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
                // The shop id is taken from the first row of dbo.ESHOP. The insert runs only when
                // no row already has the same shop, store and region. Calling twice with the same
                // pair therefore leaves one row. New links start with IS_ACTIVE = 0.
                conn.Query(@"
                    DECLARE @ID_ESHOP_GLOBAL uniqueidentifier
                    SET @ID_ESHOP_GLOBAL = (SELECT TOP 1 ID_ESHOP_GLOBAL FROM dbo.ESHOP)

					IF NOT EXISTS(SELECT * FROM dbo.ESHOP_STORE loc WHERE 
                        loc.ID_ESHOP_GLOBAL = @ID_ESHOP_GLOBAL 
                        and loc.ID_STORE_GLOBAL = @ID_STORE_GLOBAL
                        and loc.ID_ESHOP_REGIONS_GLOBAL = @ID_ESHOP_REGIONS_GLOBAL)

                    INSERT INTO dbo.ESHOP_STORE (ID_ESHOP_GLOBAL, ID_STORE_GLOBAL, ID_ESHOP_REGIONS_GLOBAL, IS_ACTIVE) 
					VALUES (@ID_ESHOP_GLOBAL, @ID_STORE_GLOBAL, @ID_ESHOP_REGIONS_GLOBAL, 0)
", new { ID_STORE_GLOBAL = idStore, ID_ESHOP_REGIONS_GLOBAL = idRegion });
            }
        }

        /// <summary>
        /// Удаление магазина и его региона
        /// </summary>
        /// <param name="idStore">ID магазина</param>
        /// <param name="idRegion">ID курьерской службы</param>
        public void DeleteStore(Guid idStore, Guid idRegion)
        {
            using (var conn = new SqlConnection(this._connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
                // Deletes every row with this store and region pair, whatever shop it belongs to.
                // If no row matches, nothing changes.
                conn.Query("DELETE dbo.ESHOP_STORE WHERE ID_STORE_GLOBAL = @ID_STORE_GLOBAL AND ID_ESHOP_REGIONS_GLOBAL = @ID_ESHOP_REGIONS_GLOBAL",
                    new { ID_STORE_GLOBAL = idStore, ID_ESHOP_REGIONS_GLOBAL = idRegion });
            }
        }

        /// <summary>
        /// Обновляет регион для магазина
        /// </summary>
        /// <param name="idStore">ID магазина</param>
        /// <param name="idRegion">ID региона (курьерской службы)</param>
        public void UpdateStoreRegion(Guid idStore, Guid idRegion)
        {
            using (var conn = new SqlConnection(this._connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
				// Moves every row for the store to the new region, across all shops.
				conn.Query("UPDATE dbo.ESHOP_STORE SET ID_ESHOP_REGIONS_GLOBAL = @ID_ESHOP_REGIONS_GLOBAL WHERE ID_STORE_GLOBAL = @ID_STORE_GLOBAL",
                    new { ID_STORE_GLOBAL = idStore, ID_ESHOP_REGIONS_GLOBAL = idRegion });
            }
        }

        public IEnumerable<string> GetAllNodes()
        {
            // Collects contractors from active, undeleted delivery points and from active shop
            // stores (store to contractor). It then keeps only those that have a
            // REPLICATION_CONFIG row and returns their distinct GLOBAL_CODE values.
            const string query = @"
;with nodes as (
select dp.ID_CONTRACTOR_GLOBAL 
from dbo.ESHOP_DELIVERY_POINT dp
where dp.IS_ACTIVE = 1 AND dp.DELETED IS NULL
union
select c.ID_CONTRACTOR_GLOBAL
from dbo.ESHOP_STORE es
	join dbo.STORE s on s.ID_STORE_GLOBAL = es.ID_STORE_GLOBAL
	join dbo.CONTRACTOR c on c.ID_CONTRACTOR = s.ID_CONTRACTOR
where es.IS_ACTIVE = 1)
select distinct rc.GLOBAL_CODE
from dbo.REPLICATION_CONFIG rc
	join nodes on nodes.ID_CONTRACTOR_GLOBAL = rc.ID_CONTRACTOR_GLOBAL";

            using (var conn = new SqlConnection(this._connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
                // Dapper buffers the rows by default, so the result is still readable after the
                // connection is disposed.
                return conn.Query<string>(query);
            }
        }

        public ShopProjection Load()
        {
            using (var conn = new SqlConnection(this._connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();

                using (var reader = conn.QueryMultiple("dbo.USP_ESHOP_LOAD",
                    commandType: CommandType.StoredProcedure))
                {
                    // The procedure returns two result sets that must be read in this order: the
                    // shop row, then its stores. SingleOrDefault throws if the first set has more
                    // than one row.
                    var shopData = reader.Read<ShopProjection>().SingleOrDefault();
                    var stores = reader.Read<EshopStoreProjection>().ToList();

                    // With no shop row, the stores read are dropped and an empty projection is
                    // returned below.
                    if (shopData != null)
                    {
                        shopData.Stores.AddRange(stores);
                        return shopData;
                    }
                }
            }

            return new ShopProjection();
        }

        public Guid Save(Guid idEshop, string eshopDataXml)
        {
            Guid idSHOP;

            using (var conn = new SqlConnection(this._connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();

                // The XML is passed as idXml with the shop id. The result is the single Guid the
                // procedure selects, Guid.Empty if it returns no rows, or an exception if it
                // returns several.
                idSHOP = conn.Query<Guid>("dbo.USP_ESHOP_SAVE",
                    new { idXml = eshopDataXml, idESHOP_GLOBAL = idEshop },
                    commandType: CommandType.StoredProcedure).SingleOrDefault();
            }

            return idSHOP;
        }
    }
}
