/*
 * Loads, saves and changes the state of revaluation acts and their item rows, working through
 * stored procedures and some inline SQL. Reads take three routes: CustomDataService calls, ADO.NET
 * commands on the connection string of the shared DataService_BL, and Dapper queries. Result
 * tables are mapped to act or item objects by the two SqlLoader fields. Save sends the whole act,
 * header and items, as one XML document in a single parameter. Several item loaders write the
 * caller's act id onto each returned row so the rows are tied to that act.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;

using Dapper;

using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Client;
using ralraRex.Gardelia;

namespace ralraRex.ActRevaluation2.Server
{
    using ActRevaluation2 = ralraRex.ActRevaluation2.BusinessObjects.ACT_REVALUATION2;
    using ActRevaluationitem = ralraRex.ActRevaluation2.BusinessObjects.ACT_REVALUATION2_ITEM;

    public class ACT_REVALUATION2_BL : BASE_BL
    {
        /// <summary>
        /// Used only for its connection string and for running formatted EXEC strings through
        /// Execute.
        /// </summary>
        private readonly DataService_BL _bl;
        /// <summary>
        /// Maps result tables to item objects. Load, LoadItemsByDoc-style overloads and
        /// LoadGoodsWithDifferentPrice all reuse this one instance.
        /// </summary>
        private readonly SqlLoader<ActRevaluationitem> _itemLoader;
        /// <summary>
        /// Maps result tables to act headers. Load and LoadAutoCreated use it.
        /// </summary>
        private readonly SqlLoader<ActRevaluation2> _loader;

        public ACT_REVALUATION2_BL()
        {
            _bl = new DataService_BL();

            _loader = new SqlLoader<ActRevaluation2>();
            _itemLoader = new SqlLoader<ActRevaluationitem>();
        }

        #region Load
        
        // загружаем акт по идентификатору
        public ActRevaluation2 Load(Guid itemId, Boolean isCopy)
        {
            ActRevaluation2 act = null;
            // The procedure is expected to return the act header in table 0, its items in table 1
            // and, optionally, a third table that is passed to AllocKiz.
            var ds = CustomDataService.ExecStoredProc(
                "USP_ACT_REVALUATION2_LOAD",
                CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, itemId),
                CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)).AsDataSet();

            // Returns null, not an empty act, when the procedure returns no tables or the header
            // table has no rows.
            if (ds.Tables.Count <= 0) return null;

            var actRevaluationAppItems = _loader.GetList(ds.Tables[0]);
            if (actRevaluationAppItems.Count <= 0) return null;

            act = actRevaluationAppItems[0];

            // When there is no second table, the act is returned with whatever Items it was built
            // with and AllocKiz is not called.
            if (ds.Tables.Count > 1)
            {
                var itemAppItems = _itemLoader.GetList(ds.Tables[1]);
                act.Items.AddRange(itemAppItems.ToArray());

                // Passes the third table when present and null when the procedure returned only
                // two, so AllocKiz runs even without that data.
                GTINUtilsEx.AllocKiz(Kz.Ext, itemAppItems, ds.Tables.Count > 2 ? ds.Tables[2] : null);
            }

            return act;
        }

        // загружаем товары с разной стоимостью
        public List<ActRevaluationitem> LoadGoodsWithDifferentPrice(Int64 idStore, Int64[] goods)
        {
            // The goods ids are serialised into an XML fragment, one ID_GOODS element per id. Its
            // inner XML goes to the procedure as a single NText value.
            var innerXml = ObjectXmlSerializer.ToXml(goods, "ID_GOODS");

            var ds = new DataSet();
            using (var sqlConnection = new SqlConnection(_bl.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_ACT_REVALUATION2_ITEM_LOAD_REMAINS_WITH_DIFFERENT_PRICE", sqlConnection))
                {
                    // Uses a fixed 600-second timeout instead of the per-procedure value from
                    // GetTimeout used elsewhere.
                    cmd.SqlCommand.CommandTimeout = 600;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@ID_STORE", SqlDbType.BigInt)).Value = idStore;
                    cmd.Parameters.Add(new SqlParameter("@GOODS", SqlDbType.NText)).Value = innerXml.InnerXml;

                    using (var adapter = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        adapter.Fill(ds);
                    }
                }
            }

            // Reads table 0 directly, so a procedure that returns no result set makes this line
            // throw instead of returning an empty list.
            return _itemLoader.GetList(ds.Tables[0]);
        }

        // загружаем товар
        public ActRevaluationitem LoadItem(Guid id_act_revaluation_global, Guid id_lot_global, Int64 id_store)
        {
            // The act id is not sent to the procedure. Only the lot id and store id are formatted
            // into the EXEC text, and the act id is stamped onto the rows afterwards.
            var ds = _bl.Execute(String.Format("EXEC USP_ACT_REVALUATION2_ITEM_LOAD {0}, {1}", BlUtils.GuidToString(id_lot_global), id_store));

            if (ds.Tables.Count > 0)
            {
                var itemAppItems = _itemLoader.GetList(ds.Tables[0]);
                // Every loaded row gets the act id, but only the first row is returned. The method
                // returns null when there are no tables or no rows.
                itemAppItems.ForEach(item => { item.ID_ACT_REVALUATION2_GLOBAL = id_act_revaluation_global; });

                if (itemAppItems.Count > 0)
                {
                    return itemAppItems[0];
                }
            }

            return null;
        }

        // загружаем товары которые есть в документе
        public List<ActRevaluationitem> LoadItems(Guid id_act_revaluation_global, Guid id_document, Int64 id_store)
        {
            // Starts as an empty list, so the caller gets an empty list rather than null when the
            // procedure returns no tables.
            var itemAppItems = new List<ActRevaluationitem>();
            var ds =
                _bl.Execute(String.Format("EXEC USP_ACT_REVALUATION2_ITEM_LOAD_BY_DOC {0}, {1}",
                                          BlUtils.GuidToString(id_document), id_store));

            if (ds.Tables.Count > 0)
            {
                itemAppItems = _itemLoader.GetList(ds.Tables[0]);
                itemAppItems.ForEach(item => { item.ID_ACT_REVALUATION2_GLOBAL = id_act_revaluation_global; });
            }

            return itemAppItems;
        }

        // загружаем товары по указанным причинам переоценки
        public List<ActRevaluationitem> LoadItems(Int64 idStore, Guid idRevaluationReason, String storedProcedure, Guid idActRevaluationGlobal)
        {
            // The procedure name comes from the caller. It must accept ID_STORE and
            // @ID_REVALUATION_REASON_GLOBAL and return the item rows as its first result set.
            using (var sqlConnection = new SqlConnection(_bl.ConnectionString))
            {
                using (var cmd = new SqlCommand(storedProcedure, sqlConnection) { CommandType = CommandType.StoredProcedure })
                {
                    // Fixed 600-second timeout, as in LoadGoodsWithDifferentPrice.
                    cmd.CommandTimeout = 600;
                    cmd.Parameters.AddWithValue("ID_STORE", idStore);
                    cmd.Parameters.AddWithValue("@ID_REVALUATION_REASON_GLOBAL", idRevaluationReason);

                    sqlConnection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        var resultTable = new DataTable();
                        // DataTable.Load consumes only the first result set from the reader, so
                        // any further tables are ignored here, unlike the bestBefore overload.
                        resultTable.Load(reader);

                        List<ActRevaluationitem> rra = new SqlLoaderEx<ActRevaluationitem>().GetList(resultTable);
                        foreach (ActRevaluationitem rr in rra)
                        {
                            rr.ID_ACT_REVALUATION2_GLOBAL = idActRevaluationGlobal;
                        }
                        return rra;
                    }
                }
            }
        }

        // подтягиваем актуальную стоимость позиций
        public List<ActRevaluationitem> LoadItems(Int64 idStore, Guid idActRevaluationGlobal, DateTime bestBefore)
        {
            String spName = "USP_ACT_REVALUATION2_ITEM_LOAD_BY_STORE";

            using (var sqlConnection = new SqlConnection(_bl.ConnectionString))
            {
                using (var cmd = new SqlCommand(spName, sqlConnection) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.CommandTimeout = GetTimeout(spName);
                    cmd.Parameters.AddWithValue("ID_STORE", idStore);
                    cmd.Parameters.AddWithValue("ID_REVALUATION_REASON_GLOBAL", DBNull.Value);
                    cmd.Parameters.AddWithValue("DATE_TO", bestBefore);

                    sqlConnection.Open();

                    // A data adapter is used so that every result set is filled. Table 0 holds the
                    // items and an optional table 1 feeds AllocKiz.
                    using (var sqlDataAdapter = new SqlDataAdapter(cmd))
                    {
                        var dataSet = new DataSet();
                        sqlDataAdapter.Fill(dataSet);

                        // Indexes table 0 without checking, so an empty DataSet throws here.
                        List<ActRevaluationitem> rra = new SqlLoaderEx<ActRevaluationitem>().GetList(dataSet.Tables[0]);

                        foreach (ActRevaluationitem rr in rra)
                        {
                            rr.ID_ACT_REVALUATION2_GLOBAL = idActRevaluationGlobal;
                        }

                        // Runs after the act id is stamped, so AllocKiz receives rows already tied
                        // to the act. It is passed null when the procedure returned a single
                        // table.
                        GTINUtilsEx.AllocKiz(Kz.Ext, rra, dataSet.Tables.Count > 1 ? dataSet.Tables[1] : null);
                        return rra;
                    }
                }
            }
        }

        /// <summary>
        /// Dapper maps result columns to item properties by name. Unlike the other item loaders, no
        /// act id is written onto the rows here.
        /// </summary>
        public List<ActRevaluationitem> LoadItemsByInvoice(Guid idInvoice, Int64 idStore)
        {
            const string spName = "USP_ACT_REVALUATION2_ITEM_LOAD_BY_INVOICE";
            using (var cnn = new SqlConnection(_bl.ConnectionString))
            {
                cnn.OpenConnection();

                var result = cnn.Query<ActRevaluationitem>(spName, new
                {
                    ID_INVOICE = idInvoice,
                    ID_STORE = idStore
                }, commandType: CommandType.StoredProcedure,
                commandTimeout: GetTimeout(spName)).ToList();

                return result;
            }

        }

        #endregion

        #region Save
        
        public void Save(ActRevaluation2 item)
        {
            const string spName = "USP_ACT_REVALUATION2_SAVE";

            // This check runs before any XML is built or the save procedure is called, so whatever
            // it does on failure happens before the act is written.
            InventorySessionLock.CheckExistsOpenedInventorySession();

            var doc = GetDocument(item);

            // Sends the act id separately and the full act with its items as XML text, so the
            // procedure receives header and items in one call.
            CustomDataService.ExecStoredProc(
                spName,
                GetTimeout(spName),
                new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_ACT_REVALUATION2_GLOBAL),
                    CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, doc.InnerXml)
                }).AsNonQuery();
        }

        /// <summary>
        /// Builds XML &gt; ACT_REVALUATION2 &gt; header fields, then an ITEMS child with one ITEM
        /// per item in list order. The header's ToXml runs before ITEMS is added, so header content
        /// comes first. An act with no items produces an empty ITEMS element.
        /// </summary>
        private XmlDocument GetDocument(ActRevaluation2 obj)
        {
            var doc = new XmlDocument();

            var xml = Utils.AddNode(doc, "XML");

            var node = Utils.AddNode(xml, "ACT_REVALUATION2");

            obj.ToXml(node);

            var itemsNode = Utils.AddNode(node, "ITEMS");

            foreach (var item in obj.Items)
            {
                var itemNode = Utils.AddNode(itemsNode, "ITEM");
                item.ToXml(itemNode);
            }

            return doc;
        }
        
        #endregion
        
        #region Other

        /// <summary>
        /// Posts the act identified by the row's Guid and records the current user as modifier.
        /// </summary>
        public void Proc(DataRowItem item)
        {
            const string spName = "USP_ACT_REVALUATION2_PROC";

            ralraRex.MetaData.Server.CustomDataService.ExecStoredProc(
                spName,
                GetTimeout(spName),
                new[]
                {
                    ralraRex.MetaData.Server.CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid),
                    ralraRex.MetaData.Server.CustomDataService.CreateNullableSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)
                }).AsNonQuery();
        }

        public void Proc(Guid idActRevaluationItem)
        {
            const string spName = "USP_ACT_REVALUATION2_PROC";

            ralraRex.MetaData.Server.CustomDataService.ExecStoredProc(
                spName,
                GetTimeout(spName),
                new[]
                {
                    ralraRex.MetaData.Server.CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, idActRevaluationItem),
                    ralraRex.MetaData.Server.CustomDataService.CreateNullableSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)
                }).AsNonQuery();
        }


        /// <summary>
        /// Reverses Proc through the unproc procedure, again recording the current user as
        /// modifier.
        /// </summary>
        public void UnProc(DataRowItem item)
        {
            const string spName = "USP_ACT_REVALUATION2_UNPROC";

            CustomDataService.ExecStoredProc(
                spName,
                GetTimeout(spName),
                new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid),
                    CustomDataService.CreateNullableSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)
                }).AsNonQuery();
        }

        /// <summary>
        /// Sends only the act id. Unlike Proc and UnProc, no modifier is passed.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            const string spName = "USP_ACT_REVALUATION2_DEL";

            CustomDataService.ExecStoredProc(
                spName,
                GetTimeout(spName),
                new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid)
                }).AsNonQuery();
        }

        /// <summary>
        /// Counterpart of Delete with the same single id parameter.
        /// </summary>
        public void Restore(DataRowItem item)
        {
            const string spName = "USP_ACT_REVALUATION2_RESTORE";

            CustomDataService.ExecStoredProc(
                spName,
                GetTimeout(spName),
                new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid)
                }).AsNonQuery();
        }

        /// <summary>
        /// The procedure's rows are read into an item collection by GenericCollectionDataLoader. No
        /// act id is stamped onto them.
        /// </summary>
        public List<ActRevaluationitem> GetRemainsByRevaluationRequest(int id, Int64 idStore)
        {
            const string spName = "ACT_REVALUATION2_ITEM_LOAD_REMAINS_BY_REVALUATION_REQUEST";

            return CustomDataService.ExecStoredProc(
                spName,
                GetTimeout(spName),
                new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, id),
                    CustomDataService.CreateNullableSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<ActRevaluationitem>>().Collection;
        }

        public List<ActRevaluationitem> GetRemainsByRevaluationIsgRequest(int id, Int64 idStore)
        {
            const string spName = "USP_REVALUATION_ISG_REQUEST_LOAD_REMAINS";

            return CustomDataService.ExecStoredProc(
                spName,
                GetTimeout(spName),
                new[]
                {
                    CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, id),
                    CustomDataService.CreateNullableSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore)
                }).AsCustomDataServiceReader<GenericCollectionDataLoader<ActRevaluationitem>>().Collection;
        }

        /// <summary>
        /// Drops items that carry validation warnings, but only if at least one item would remain.
        /// Example: 5 items with 2 warnings gives 5 &gt; 2, so 2 are removed and the act is saved
        /// when needSave is true. With 3 of 3 items in warning, or an empty act (0 &gt; 0 is
        /// false), nothing is removed and an error message is shown. If no item has a warning,
        /// nothing is removed but the act is still saved when needSave is true.
        /// </summary>
        public void RemoveInvalidItems(ActRevaluation2 act, bool needSave)
        {
            var idToRemove = new List<Guid>();
            foreach (var item in act.Items)
            {
                if (IsItemHasError(item))
                    idToRemove.Add(item.ID_ACT_REVALUATION2_ITEM_GLOBAL);
            }

            if (act.Items.Count > idToRemove.Count)
            {
                // Removal is by item id. Any item sharing an id with a flagged item is removed
                // too, even if it has no warning itself.
                act.Items.RemoveAll(itm => idToRemove.Any(guid => itm.ID_ACT_REVALUATION2_ITEM_GLOBAL == guid));

                if (needSave)
                {
                    Save(act);
                }
            }
            else
            {
                MessageBoxEx.ShowErr("Все строки Акта Переоценки содержат ошибки и не могут быть удалены. ");
            }
        }

        /// <summary>
        /// Returns at the first item with warnings, so the rest are not validated.
        /// </summary>
        public Boolean HasInvalidItems(ActRevaluation2 act)
        {
            foreach (var item in act.Items)
            {
                if (IsItemHasError(item))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Store type ids are put into an XML list. The SQL shreds it with OPENXML into a temp
        /// table and joins STORE on it. An empty list yields an empty XML root and so no stores.
        /// </summary>
        public IList<STORE> GetStoresForAutoRevaluation(List<Guid> storeTypes)
        {
            using (var cnn = new SqlConnection(_bl.ConnectionString))
            {
                cnn.OpenConnection();

                var doc = new XmlDocument();
                var xml = Utils.AddNode(doc, "XML", null);
                foreach (var storeType in storeTypes)
                {
                    Utils.AddNode(xml, "ID_STORE_TYPE_GLOBAL", storeType);
                }

                var stores = cnn.Query<STORE>(
                    @"DECLARE @HDOC INT
EXEC sp_xml_preparedocument @HDOC OUTPUT, @XML OUTPUT
SELECT * INTO #TYPES
FROM OPENXML(@HDOC, '/XML/ID_STORE_TYPE_GLOBAL') WITH(
	ID_STORE_TYPE_GLOBAL UNIQUEIDENTIFIER '.')
EXEC sp_xml_removedocument @HDOC

SELECT S.ID_STORE, S.ID_PRICING_PRICING_MODEL, S.NAME, S.ID_CONTRACTOR, S.ID_STORE_TYPE_GLOBAL FROM STORE AS S
JOIN #TYPES AS T ON T.ID_STORE_TYPE_GLOBAL = S.ID_STORE_TYPE_GLOBAL", new { XML = doc.InnerXml });

                return stores.ToList();
            }

        }

        public STORE GetStoreForAutoRevaluation(Int64 idStore)
        {
            using (var cnn = new SqlConnection(_bl.ConnectionString))
            {
                cnn.OpenConnection();

                // Returns null when no store has the given id.
                var stores = cnn.QuerySingleOrDefault<STORE>(
                    @"SELECT ID_STORE, ID_PRICING_PRICING_MODEL, NAME, ID_CONTRACTOR, ID_STORE_TYPE_GLOBAL FROM STORE WHERE ID_STORE = @ID_STORE", new {ID_STORE = idStore});

                return stores;
            }

        }

        public Int64 GetQuarantineStore(Guid quarantineStoreType, Int64 idContractor)
        {
            using (var cnn = new SqlConnection(_bl.ConnectionString))
            {
                cnn.OpenConnection();

                // The value 0 is returned when no store of that type belongs to the contractor,
                // because the default for Int64 is 0.
                var result = cnn.QuerySingleOrDefault<Int64>(
                    @"SELECT TOP 1 ID_STORE
FROM STORE
WHERE ID_STORE_TYPE_GLOBAL = @ID_STORE_TYPE_GLOBAL AND ID_CONTRACTOR = @ID_CONTRACTOR", new {ID_STORE_TYPE_GLOBAL = quarantineStoreType, ID_CONTRACTOR = idContractor});

                return result;
            }

        }

        /// <summary>
        /// Receives Dapper rows whose column aliases IdLot and IdStoreOld match these property
        /// names.
        /// </summary>
        private class LotStore
        {
            public Int64 IdLot { get; set; }
            public Int64 IdStoreOld { get; set; }
        }

        /// <summary>
        /// Returns a map from each previous store to the lots that came from it. The SQL asks
        /// FN_LOT_GET_PREVIOUS_STORE for each lot id sent in as XML.
        /// </summary>
        public Dictionary<Int64, Int64[]> GetPreviousStoresForAutoRevaluation(params Int64[] idLots)
        {
            using (var cnn = new SqlConnection(_bl.ConnectionString))
            {
                cnn.OpenConnection();

                var doc = new XmlDocument();
                var xml = Utils.AddNode(doc, "XML", null);
                foreach (var idLot in idLots)
                {
                    Utils.AddNode(xml, "ID_LOT", idLot);
                }
                var tmp = cnn.Query<LotStore>(
                    @"DECLARE @HDOC INT
EXEC sp_xml_preparedocument @HDOC OUTPUT, @XML OUTPUT
SELECT * INTO #LOTS
FROM OPENXML(@HDOC, '/XML/ID_LOT') WITH(
	ID_LOT BIGINT '.')
EXEC sp_xml_removedocument @HDOC

SELECT 
    IdLot = ID_LOT,
    IdStoreOld = dbo.FN_LOT_GET_PREVIOUS_STORE(ID_LOT)
FROM #LOTS", new { XML = doc.InnerXml }).ToArray();

                // Lots whose previous store is -1 are left out. Example: lots 10, 11 and 12 with
                // previous stores 5, 5 and -1 give {5: [10, 11]}. A lot id passed twice appears
                // twice in its store's array, and each store rescans the whole array.
                var result = tmp.Where(x => x.IdStoreOld != -1).Select(x => x.IdStoreOld).Distinct().ToDictionary(
                    idStore => idStore,
                    idStore => tmp.Where(x => x.IdStoreOld == idStore).Select(x => x.IdLot).ToArray());
                return result;
            }
        }

        public IList<STORE> GetAllStoresWithLot(bool allStores)
        {
            using (var cnn = new SqlConnection(_bl.ConnectionString))
            {
                cnn.OpenConnection();

                // Lists stores holding any lot with a positive remaining quantity and VAT_SAL 18.
                // When allStores is false, only stores whose contractor has a REPLICATION_CONFIG
                // row with IS_SELF = 1 pass. Because of the LEFT JOIN, stores with no such row are
                // kept only when allStores is true. DISTINCT collapses the one-row-per-lot join
                // output.
                var list = cnn.Query<STORE>(@"
SELECT DISTINCT S.ID_STORE, S.NAME, S.ID_CONTRACTOR, S.ID_PRICING_PRICING_MODEL
	,ST.MNEMOCODE AS STORE_TYPE_MNEMOCODE
    ,S.ID_PRICING_MODEL_OPT_PRICE
FROM dbo.STORE AS S
    JOIN DBO.STORE_TYPE ST ON ST.ID_STORE_TYPE_GLOBAL = S.ID_STORE_TYPE_GLOBAL
	JOIN dbo.LOT AS L ON L.ID_STORE = S.ID_STORE
	JOIN dbo.CONTRACTOR AS C ON C.ID_CONTRACTOR = S.ID_CONTRACTOR
	LEFT JOIN dbo.REPLICATION_CONFIG AS R ON R.ID_CONTRACTOR_GLOBAL = C.ID_CONTRACTOR_GLOBAL
WHERE (R.IS_SELF = 1 OR @AllStores = 1)
    AND dbo.FN_STORE_ALLOWED_FOR_DOCUMENT(S.ID_STORE, 13, 1) = 1
	AND L.QUANTITY_REM > 0
    AND L.VAT_SAL = 18", new { AllStores = allStores});
                
                return list.ToList();
            }
        }

        public  IList<LotInfo>  GetLotsWithReserveVat18(bool allStores)
        {
            using (var cnn = new SqlConnection(_bl.ConnectionString))
            {
                cnn.OpenConnection();

                // Combines lots that have a reserved quantity with lots reserved by DOC_RESERVE
                // rows in SAVED state. Both parts use the same store filter as
                // GetAllStoresWithLot. UNION drops identical rows across the two parts, but a lot
                // can still appear twice if its two quantities differ.
                var list = cnn.Query<LotInfo>(@"
SELECT DISTINCT 
	IdLot = L.ID_LOT,
	IdLotGlobal = L.ID_LOT_GLOBAL,
	Name = L.LOT_NAME,
	StoreName = S.NAME,
	GoodsName = G.NAME,
	QuantityReserve = L.QUANTITY_RES
FROM dbo.STORE AS S
	JOIN dbo.LOT AS L ON L.ID_STORE = S.ID_STORE
	JOIN dbo.GOODS AS G ON G.ID_GOODS = L.ID_GOODS
	JOIN dbo.CONTRACTOR AS C ON C.ID_CONTRACTOR = S.ID_CONTRACTOR
	LEFT JOIN dbo.REPLICATION_CONFIG AS R ON R.ID_CONTRACTOR_GLOBAL = C.ID_CONTRACTOR_GLOBAL
WHERE (R.IS_SELF = 1 OR @AllStores = 1)
    AND dbo.FN_STORE_ALLOWED_FOR_DOCUMENT(S.ID_STORE, 13, 1) = 1
	AND L.QUANTITY_RES > 0
    AND L.VAT_SAL = 18
UNION
SELECT 
	IdLot = L.ID_LOT,
	IdLotGlobal = L.ID_LOT_GLOBAL,
	Name = L.LOT_NAME,
	StoreName = S.NAME,
	GoodsName = G.NAME,
	QuantityReserve = DR.QUANTITY
FROM dbo.DOC_RESERVE AS DR
	JOIN dbo.LOT AS L ON L.ID_LOT = DR.ID_LOT
	JOIN dbo.GOODS AS G ON G.ID_GOODS = L.ID_GOODS
	JOIN dbo.STORE AS S ON S.ID_STORE = L.ID_STORE
	JOIN dbo.CONTRACTOR AS C ON C.ID_CONTRACTOR = S.ID_CONTRACTOR
	LEFT JOIN dbo.REPLICATION_CONFIG AS R ON R.ID_CONTRACTOR_GLOBAL = C.ID_CONTRACTOR_GLOBAL
WHERE (R.IS_SELF = 1 OR @AllStores = 1)
    AND dbo.FN_STORE_ALLOWED_FOR_DOCUMENT(S.ID_STORE, 13, 1) = 1
    AND L.VAT_SAL = 18
	AND DR.QUANTITY > 0
	AND DR.RESERVE_STATE = 'SAVED'", new { AllStores = allStores });
                return list.ToList();
            }
        }

        public bool CheckVat20Exists()
        {
            using (var cnn = new SqlConnection(_bl.ConnectionString))
            {
                cnn.OpenConnection();

                // The query selects the constant 1 only when an undeleted tax type with rate 20
                // exists. With no row, QuerySingleOrDefault gives 0 and the method returns false.
                var result = cnn.QuerySingleOrDefault<int>(
                    @"SELECT TOP 1 1 FROM dbo.TAX_TYPE WHERE TAX_RATE = 20 AND DATE_DELETED IS NULL");
                return result == 1;
            }
        }

        /// <summary>
        /// Only an ItemValidationWarning with at least one item error counts. A null result, or an
        /// error of any other type, returns false. The return value of IsItemHasValidationError
        /// itself is not used.
        /// </summary>
        private static bool IsItemHasError(ActRevaluationitem item)
        {
            IValidationError error;
            ValidationUtils.IsItemHasValidationError(item, out error);
            var warning = error as ItemValidationWarning;
            return warning != null && warning.ItemErrors.Length > 0;
        }

        public List<Guid> GetListOfChangedLots(ActRevaluation2 act)
        {
            const string spName = "USP_GET_ACT_REVAULATION_CHANGED_LOTS";

            using (var sqlConnection = new SqlConnection(_bl.ConnectionString))
            {
                sqlConnection.OpenConnection();

                // No command timeout is passed here, unlike the CustomDataService calls, so
                // Dapper's default applies.
                var result = sqlConnection.Query<Guid>(spName, new
                {
                    ID_ACT_REVALUATION_GLOBAL = act.ID_ACT_REVALUATION2_GLOBAL
                }, commandType: CommandType.StoredProcedure).ToList();
                return result;
            }
        }

        #endregion

        public List<ActRevaluation2> LoadAutoCreated(DateTime dtFrom, DateTime dtTo)
        {
            // Returns null when the procedure gives no tables. Otherwise it returns the mapped
            // acts, which may be an empty list, without loading their items.
            var ds = CustomDataService.ExecStoredProc(
                "USP_ACT_REVALUATION2_AUTO_CREATED_LOAD",
                CustomDataService.CreateNullableSqlParameter("@DATE_FROM ", SqlDbType.DateTime, dtFrom),
                CustomDataService.CreateNullableSqlParameter("@DATE_TO", SqlDbType.DateTime, dtTo)).AsDataSet();

            if (ds.Tables.Count <= 0) return null;
            
            return _loader.GetList(ds.Tables[0]);
        }
    }
}
