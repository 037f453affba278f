/*
 * Reads inventory-sheet item data from SQL Server. Stored procedures run in one of two ways:
 * through a SqlCommandEx with typed parameters that fills a DataSet, or as EXEC text built with
 * string.Format and passed to DataService_BL.Execute. In both cases a SqlLoader maps the first
 * returned table to INVENTORY_VED_ITEM objects. Two yes/no checks query tables directly with
 * Dapper's ExecuteScalar. Methods share only the DataService_BL instance and its connection
 * string, so calls need no particular order.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Dapper;

using ralraRex.MetaData.Server;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;

using ralraRex.MetaData.Core;

#endregion

namespace ralraRex.Inventory.Client.InventoryVed.New.Server
{
    public class INVENTORY_VED_ITEM_BL
    {
        #region Fields

        private SqlLoader<INVENTORY_VED> loader;
        private SqlLoader<INVENTORY_VED_ITEM> loaderItem;

        DataService_BL bl = new DataService_BL();

        #endregion

        #region Constructor

        public INVENTORY_VED_ITEM_BL()
        {
            bl = new DataService_BL();
            loader = new SqlLoader<INVENTORY_VED>();
            loaderItem = new SqlLoader<INVENTORY_VED_ITEM>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the passed item in place from USP_INVENTORY_VED_ITEM_GET_GOODS_VALUES, keyed by
        /// its scaling ratio, goods id and global lot id. Only the first returned row is copied,
        /// and the item is left unchanged when no rows come back.
        /// </summary>
        public void GetGoodsValues(INVENTORY_VED_ITEM inventory_ved_item)
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                using (SqlCommandEx command = new SqlCommandEx("USP_INVENTORY_VED_ITEM_GET_GOODS_VALUES", conn))
                {
                    command.AddParameterIn("@ID_SCALING_RATIO", System.Data.SqlDbType.BigInt, inventory_ved_item.ID_SCALING_RATIO);
                    command.AddParameterIn("@ID_GOODS", System.Data.SqlDbType.BigInt, inventory_ved_item.ID_GOODS);
                    command.AddParameterIn("@ID_LOT_GLOBAL", System.Data.SqlDbType.UniqueIdentifier, inventory_ved_item.ID_LOT_GLOBAL);

                    command.CommandType = System.Data.CommandType.StoredProcedure;

                    System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(command.SqlCommand);

                    System.Data.DataSet result = new System.Data.DataSet();

                    // Tables[0] below requires the procedure to return at least one result set.
                    adapter.Fill(result);

                    //Получили данные, возможно не все
                    List<INVENTORY_VED_ITEM> invenArr = loaderItem.GetList(result.Tables[0]);

                    if (invenArr != null && invenArr.Count > 0)
                    {
                        invenArr[0].CopyTo(inventory_ved_item);
                    }
                }
            }
        }

        /// <summary>
        /// An empty idStorePlace is sent as SQL NULL rather than as a quoted Guid, while other
        /// Guids are quoted. Example: storeId 5 with an empty place builds EXEC
        /// USP_INVENTORY_VED_ITEM_GET_REMAINS '&lt;docGuid&gt;', 5, NULL.
        /// </summary>
        public List<INVENTORY_VED_ITEM> RemainsByStore(Guid docGuid, long storeId, Guid idStorePlace)
        {
            string idStorePlaceString = "NULL";
            if (idStorePlace != Guid.Empty)
            {
                idStorePlaceString = string.Format("'{0}'", idStorePlace);
            }

            string sqlCode = string.Format("EXEC USP_INVENTORY_VED_ITEM_GET_REMAINS '{0}', {1}, {2}", docGuid, storeId, idStorePlaceString);
            var ds = bl.Execute(sqlCode);
            var list = loaderItem.GetList(ds.Tables[0]);
            return list;
        }

        /*
         *  Вичисляет цену пост. по контракту и номенклатуре
         */
        public decimal GetSupplierPriceVat(Guid idContract, long idGoods)
        {
            string sqlCode = string.Format(@"EXEC USP_GET_SUPPLIER_PRICE_VAT_BY_CONTRACT '{0}', {1}", idContract, idGoods);
            var ds = bl.Execute(sqlCode);

            // A null DataSet, a missing table and an empty table all yield 0, so callers cannot
            // tell a missing price from a zero price.
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
            {
                return 0;
            }

            // Only the PRICE column of the first row is read, and any further rows are ignored.
            return Utils.GetDecimal(ds.Tables[0].Rows[0], "PRICE");
        }

        public bool IsLgotaStore(long idStore)
        {
            using (var conn = new System.Data.SqlClient.SqlConnection(bl.ConnectionString))
            {
                // Dapper converts the COUNT(1) result to bool, so one or more matching STORE
                // settings rows give true and none gives false.
                bool value = conn.ExecuteScalar<bool>("SELECT COUNT(1) FROM dbo.lgota_recipe_settings WHERE name = 'STORE' AND value = @idStore",
                    new { idStore });
                return value;
            }
        }

        public bool ExistGosContractForService(Guid idGosContractGoods)
        {
            using (var conn = new System.Data.SqlClient.SqlConnection(bl.ConnectionString))
            {
                // Any link row for this contract-goods id gives true; zero rows give false.
                bool value = conn.ExecuteScalar<bool>("SELECT COUNT(1) FROM dbo.GOS_CONTRACT_GOODS_2_SERVICE WHERE ID_GOS_CONTRACT_GOODS_GLOBAL = @idGosContractGoods",
                    new { idGosContractGoods });
                return value;
            }
        }
        #endregion
    }
}
