/*
 * Reads and writes movement documents and their item lines through SQL Server stored procedures,
 * plain SQL and Dapper queries. The loaders call a procedure and map table 0 of the result to
 * objects. Where a header comes first, table 1 holds its items. Any further tables, or null where
 * the procedure returned fewer, go to the Kz.Ext allocation calls together with those items. Save
 * sends the whole document as XML with an action-log context, and other methods run processing,
 * deletion, restore, claim, deferred-cheque and cancellation procedures or answer single-value
 * lookups. The only shared state is dataService: methods that open their own SqlConnection use its
 * ConnectionString, while the static CustomDataService calls are not given it.
 */
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.Dictionary.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Dapper;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Request.Client;
using ralraRex.Client.Core.TCD;
using ralraRex.Gardelia;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Movement.Server
{
    /// <summary>
    /// Holds no state besides dataService. Every method creates and disposes its own command or
    /// connection, so no call order is required and one instance can serve many calls.
    /// </summary>
    public class MOVEMENT_BL
    {
        /// <summary>
        /// Set once by a constructor; supplies ConnectionString to the SqlConnection and Dapper
        /// methods and is passed to every Kz.Ext allocation call.
        /// </summary>
        private DataService_BL dataService;

        /// <summary>
        /// Uses the data service's parameterless constructor; the overload below lets the
        /// SqlConnection-based methods target a specific database.
        /// </summary>
        public MOVEMENT_BL()
        {
            dataService = new DataService_BL();
        }

        /// <summary>
        /// Only the methods that read dataService.ConnectionString, and the allocation calls given
        /// dataService, see this connection string.
        /// </summary>
        public MOVEMENT_BL(string connectionString)
        {
            dataService = new DataService_BL(connectionString);
        }

        public MOVEMENT_SKLAD LoadSimple(long id)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_LOAD",
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT", SqlDbType.BigInt, id),
                CustomDataService.CreateSqlParameter("@IS_COPY", SqlDbType.Bit, false),
                CustomDataService.CreateSqlParameter("@IS_SIMPLE", SqlDbType.Bit, true)))
            using (var ds = cmd.AsDataSet())
            {
                var list = new SqlLoaderEx<MOVEMENT_SKLAD>().GetList(ds.Tables[0]);
                // An unknown id returns null rather than throwing; any rows after the first in
                // table 0 are ignored.
                if (list == null || list.Count == 0)
                {
                    return null;
                }

                MOVEMENT_SKLAD movement = list[0];
                var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[1]);
                // Items are attached to the header before the allocation calls, which receive the
                // same item objects, so whatever those calls set on them shows through
                // movement.Items.
                movement.Items.AddRange(itemsList);

                // The table count guards the optional result sets. With exactly three tables,
                // Tables[2] is passed here and the origin call below gets null.
                Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);
                Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 3 ? ds.Tables[3] : null, dataService);

                return movement;
            }
        }

        public MOVEMENT_SKLAD Load(long id)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_LOAD",
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT", SqlDbType.BigInt, id),
                CustomDataService.CreateSqlParameter("@IS_COPY", SqlDbType.Bit, false)))
            using (var ds = cmd.AsDataSet())
            {
                var list = new SqlLoaderEx<MOVEMENT_SKLAD>().GetList(ds.Tables[0]);
                if (list == null || list.Count == 0)
                {
                    return null;
                }

                MOVEMENT_SKLAD movement = list[0];
                var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[1]);
                movement.Items.AddRange(itemsList);

                Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);
                Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 3 ? ds.Tables[3] : null, dataService);

                return movement;
            }
        }

        public MOVEMENT Load(long id, bool isCopy)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_LOAD",
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT", SqlDbType.BigInt, id),
                CustomDataService.CreateSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)))
            using (var ds = cmd.AsDataSet())
            {
                var list = new SqlLoaderEx<MOVEMENT>().GetList(ds.Tables[0]);
                if (list == null || list.Count == 0)
                {
                    return null;
                }

                MOVEMENT movement = list[0];
                var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[1]);
                movement.Items.AddRange(itemsList);

                Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);
                Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 3 ? ds.Tables[3] : null, dataService);

                return movement;
            }
        }

        /// <summary>
        /// Serializes the lot ids as ID_LOT elements and passes the movement's two store ids. A
        /// store id of 0 is sent as NULL: ID_STORE_FROM = 0 with ID_STORE_TO = 15 sends NULL and
        /// 15. Items come from table 0 here, so the optional tables shift to 1 and 2, and the
        /// movement object is not modified.
        /// </summary>
        public List<MOVEMENT_ITEM> LoadItems(MOVEMENT movement, List<long> lotsList)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_ITEMS_LOAD",
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(lotsList, "ID_LOT").InnerXml),
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, movement.ID_STORE_FROM != 0 ? (object)movement.ID_STORE_FROM : DBNull.Value),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, movement.ID_STORE_TO != 0 ? (object)movement.ID_STORE_TO : DBNull.Value)))
            {
                using (var ds = cmd.AsDataSet())
                {
                    var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[0]);

                    Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 1 ? ds.Tables[1] : null, dataService);
                    Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);

                    return itemsList;
                }
            }
        }

        public List<MOVEMENT_ITEM> LoadConcurItems(List<ConcuredLots> list, long idStoreFrom, long idStoreTo)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_ITEMS_CONCUR_LOAD",
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(list, "LOT").InnerXml),
                CustomDataService.CreateSqlParameter("@TYPE", SqlDbType.VarChar, "REQUEST"),
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, idStoreFrom != 0 ? (object)idStoreFrom : DBNull.Value),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, idStoreTo != 0 ? (object)idStoreTo : DBNull.Value)))
            {
                using (var ds = cmd.AsDataSet())
                {
                    var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[0]);

                    Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 1 ? ds.Tables[1] : null, dataService);
                    Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);

                    return itemsList;
                }
            }
        }

        public List<MOVEMENT_ITEM> LoadItems(Lot list)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_ITEMS_CONCUR_LOAD",
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(list, "LOT").InnerXml),
                CustomDataService.CreateSqlParameter("@TYPE", SqlDbType.VarChar, DBNull.Value),
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, DBNull.Value),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, DBNull.Value)))
            {
                using (var ds = cmd.AsDataSet())
                {
                    var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[0]);

                    Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 1 ? ds.Tables[1] : null, dataService);
                    Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);

                    return itemsList;
                }
            }
        }

        public List<MOVEMENT_ITEM> LoadItems(List<Remains> list, long idStoreFrom, long idStoreTo)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_ITEMS_CONCUR_LOAD",
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(list, "LOT").InnerXml),
                CustomDataService.CreateSqlParameter("@TYPE", SqlDbType.VarChar, DBNull.Value),
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, idStoreFrom != 0 ? (object)idStoreFrom : DBNull.Value),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, idStoreTo != 0 ? (object)idStoreTo : DBNull.Value)))
            {
                using (var ds = cmd.AsDataSet())
                {
                    var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[0]);

                    Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 1 ? ds.Tables[1] : null, dataService);
                    Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);

                    return itemsList;
                }
            }
        }

        public List<MOVEMENT_ITEM> LoadDocItems(List<Guid> docsList, string docType, long idStoreFrom, long idStoreTo)
        {
            // A null or empty list returns a new empty list without touching the database, so
            // callers always get a list they can enumerate.
            if (docsList == null || docsList.Count == 0)
            {
                return new List<MOVEMENT_ITEM>();
            }

            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_ITEMS_FROM_DOCS_LOAD",
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(docsList, "ID_DOC").InnerXml),
                CustomDataService.CreateSqlParameter("@DOC_TYPE", SqlDbType.VarChar, 100, docType),
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, idStoreFrom != 0 ? (object)idStoreFrom : DBNull.Value),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, idStoreTo != 0 ? (object)idStoreTo : DBNull.Value)))
            {
                using (var ds = cmd.AsDataSet())
                {
                    var itemsList = ds != null ? new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[0]) : new List<MOVEMENT_ITEM>();

                    Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 1 ? ds.Tables[1] : null, dataService);
                    Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);

                    return itemsList;
                }
            }
        }

        /// <summary>
        /// Loads candidate items by the store pair alone. As elsewhere, 0 for either store is sent
        /// as NULL.
        /// </summary>
        public List<MOVEMENT_ITEM> LoadStoreItems(long idStoreFrom, long idStoreTo)
        {
            using (SqlDbCommand cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_ITEMS_STORE_LOAD",
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, idStoreFrom != 0 ? (object)idStoreFrom : DBNull.Value),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, idStoreTo != 0 ? (object)idStoreTo : DBNull.Value)))
            {
                using (var ds = cmd.AsDataSet())
                {
                    var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[0]);

                    Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 1 ? ds.Tables[1] : null, dataService);
                    Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);

                    return itemsList;
                }
            }
        }

        /// <summary>
        /// Runs the stored procedure whose name the caller passes, on its own connection with a
        /// 600-second timeout. Before that it calls the same inventory-session check that Save
        /// calls. The procedure receives only the store id and the movement reason.
        /// </summary>
        public List<MOVEMENT_ITEM> LoadStoreItems(long idStore, Guid idMovementReason, string storedProcedure,Guid idMovementItemGlobal)
        {
            InventorySessionLock.CheckExistsOpenedInventorySession();

            using (var conn = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand(storedProcedure, conn) { CommandType = CommandType.StoredProcedure })
            {
                cmd.CommandTimeout = 600;
                cmd.Parameters.AddWithValue("ID_STORE", idStore);
                cmd.Parameters.AddWithValue("@ID_MOVEMENT_REASON_GLOBAL", idMovementReason);

                conn.Open();
                // SqlDataAdapter fills every result set into the DataSet. Table 0 is required, and
                // tables 1 and 2 are optional, as in the other loaders.
                using (var da = new SqlDataAdapter(cmd))
                using (var ds = new DataSet())
                {
                    da.Fill(ds);

                    var itemsList = new SqlLoaderEx<MOVEMENT_ITEM>().GetList(ds.Tables[0]);
                    foreach (var item in itemsList)
                    {
                        // Every returned item is stamped with the same idMovementItemGlobal before
                        // allocation, whatever value the procedure supplied for that field.
                        item.ID_MOVEMENT_ITEM_GLOBAL = idMovementItemGlobal;
                    }

                    Kz.Ext.AllocKiz(itemsList, ds.Tables.Count > 1 ? ds.Tables[1] : null, dataService);
                    Kz.Ext.AllocKizOrigin(itemsList, ds.Tables.Count > 2 ? ds.Tables[2] : null, dataService);

                    return itemsList;
                }
            }
        }

        public DataTable GetMovementLots(XmlDocument doc, long idStore,Guid idStorePlace)
        {
            var result = new DataTable();

            using (var connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();

                using (var cmd = new SqlCommand("USP_GET_INVENTORY_LOTS", connection))
                {
                    // CommandTimeout is in seconds, so 3000000 allows about 34.7 days (3000000 /
                    // 86400) before the client gives up.
                    cmd.CommandTimeout = 3000000;

                    cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = doc.InnerXml;
                    cmd.Parameters.Add("@ID_STORE", SqlDbType.BigInt).Value = idStore;

                    // When the place id is Guid.Empty, @ID_STORE_PLACE is omitted from the call
                    // entirely rather than sent as NULL.
                    if (idStorePlace != Guid.Empty)
                    {
                       cmd.Parameters.Add("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier).Value = idStorePlace;
                    }

                    cmd.CommandType = CommandType.StoredProcedure;

                    using (var adapter = new SqlDataAdapter(cmd))
                    {
                        adapter.Fill(result);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the DataSet loaders, this reads items through a GenericCollectionDataLoader
        /// reader and makes no allocation calls, so items carry only what the result maps onto
        /// MOVEMENT_ITEM. Store ids of 0 become NULL, and the TCD data is sent as XML under TCD
        /// elements.
        /// </summary>
        public List<MOVEMENT_ITEM> LoadStoreAndTCDItems(long idStoreFrom, long idStoreTo, List<TCD_LOT_DATA> tcdDataList)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_ITEMS_FROM_TCD_LOAD",
            CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, idStoreFrom != 0 ? (object)idStoreFrom : DBNull.Value),
            CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, idStoreTo != 0 ? (object)idStoreTo : DBNull.Value),
                CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, ObjectXmlSerializer.ToXml(tcdDataList, "TCD").InnerXml)))
            {
                var movementReader = cmd.AsCustomDataServiceReader<GenericCollectionDataLoader<MOVEMENT_ITEM>>();
                var itemsList = movementReader.Collection;
                return itemsList;
            }
        }

        /// <summary>
        /// Returns a new list of the non-null items flagged UNKIZ. A null Items collection yields
        /// an empty list, while a null movement throws ArgumentNullException.
        /// </summary>
        private static List<MOVEMENT_ITEM> GetUnKizMovementItems(MOVEMENT movement)
        {
            if (movement == null)
                throw new ArgumentNullException("movement");
            var res = new List<MOVEMENT_ITEM>();
            var items = movement.Items;
            if (items != null)
                res.AddRange(items.Where(i => i != null && i.UNKIZ));
            return res;
        }

        /// <summary>
        /// Builds an XML root with one ITEM child per UNKIZ item, each filled by that item's
        /// UnKizInfoToXml. With two flagged items out of five, the string holds two ITEM nodes. It
        /// returns null when no item is flagged.
        /// </summary>
        private static string GetUnKizCommentForActionLog(MOVEMENT movement)
        {
            if (movement == null)
                throw new ArgumentNullException("movement");
            var items = GetUnKizMovementItems(movement);
            if (items.Count == 0)
                return null;
            var doc = new XmlDocument();
            var rootNode = doc.AddNode("XML");
            foreach (var item in items)
                item.UnKizInfoToXml(doc, rootNode.AddNode("ITEM"));
            return doc.InnerXml;
        }

        /// <summary>
        /// Calls InventorySessionLock.CheckExistsOpenedInventorySession first, then sends the whole
        /// document as XML plus an action-log context in one USP_MOVEMENT_SAVE call with a
        /// 600-second timeout.
        /// </summary>
        public void Save(MOVEMENT obj)
        {
            InventorySessionLock.CheckExistsOpenedInventorySession();

            using (var conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("USP_MOVEMENT_SAVE", conn))
                {
                    cmd.CommandTimeout = 600;

                    cmd.CommandType = CommandType.StoredProcedure;
                    SqlParameter idParam = cmd.Parameters.Add("@ITEMID", SqlDbType.BigInt);
                    // @ITEMID is InputOutput: the current ID_MOVEMENT goes in, and the procedure's
                    // id comes back in the same parameter.
                    idParam.Direction = ParameterDirection.InputOutput;
                    idParam.Value = obj.ID_MOVEMENT;

                    string sXMLData = GetDocumentAsXml(obj);
                    cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = sXMLData;
                    // This is null when no item is UNKIZ. The logger context is still built, using
                    // the "Movement" key and the current user's guid.
                    string sXMLLoggerContext = GetUnKizCommentForActionLog(obj);
                    Guid idModificator = SecurityContextEx.USER_GUID;
                    var xmlContext = ActionLogger.GetXmlContext("Movement", idModificator, sXMLLoggerContext);
                    cmd.Parameters.Add("@XML_LOGGER_CONTEXT", SqlDbType.VarChar).Value = xmlContext;

                    cmd.ExecuteNonQuery();
                    // The id is written back only after ExecuteNonQuery returns, so a failing call
                    // leaves obj.ID_MOVEMENT unchanged. The cast expects a bigint, not DBNull, in
                    // the output.
                    obj.ID_MOVEMENT = (long)idParam.Value;
                }
            }
        }

        private string GetDocumentAsXml(MOVEMENT aDoc)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.AddNode("XML");
            aDoc.ToXml(doc, node);
            return doc.InnerXml;
        }

        public void Delete(DataRowItem dataRowItem)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_DEL",
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.BigInt, dataRowItem.Id)))
            {
                cmd.AsNonQuery();
            }
        }

        public void Restore(DataRowItem dataRowItem)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_RESTORE",
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.BigInt, dataRowItem.Id)))
            {
                cmd.AsNonQuery();
            }
        }

        public void Proc(DataRowItem dataRowItem)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_PROCESS",
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT", SqlDbType.BigInt, dataRowItem.Id),
                CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)))
            {
                cmd.AsNonQuery();
            }
        }

        public void Proc(Guid idMovementGlobal)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_PROCESS",
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT", SqlDbType.BigInt, 0L),
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier, idMovementGlobal),
                CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)))
            {
                cmd.AsNonQuery();
            }
        }

        /// <summary>
        /// Same parameter shape as Proc(DataRowItem), calling the unprocess procedure with the
        /// current user as modifier.
        /// </summary>
        public void UnProc(DataRowItem dataRowItem)
        {
            using (var cmd = CustomDataService.ExecStoredProc("USP_MOVEMENT_UNPROCESS",
                CustomDataService.CreateSqlParameter("@ID_MOVEMENT", SqlDbType.BigInt, dataRowItem.Id),
                CustomDataService.CreateSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)))
            {
                cmd.AsNonQuery();
            }
        }

        /// <summary>
        /// Проверка перемещения на "порчу" из-за пересозданного (известного в списке, где организован поиск) и измененного хранилища "кому"
        /// </summary>
        /// <param name="idMovementGlobal"></param>
        /// <param name="idStoreTo"></param>
        /// <returns></returns>
        public bool IsStoreToHasBeenChanged8DocHasBeenReplicated(Guid idMovementGlobal, long idStoreTo)
        {
            int ret;
            using (var conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("FN_IsStoreToHasBeenChanged8DocHasBeenReplicated", conn) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.Parameters.Add("@idMovementGlobal", SqlDbType.UniqueIdentifier).Value = idMovementGlobal;
                    cmd.Parameters.Add("@idStoreTo", SqlDbType.BigInt).Value = idStoreTo;
                    // The function's RETURN value is read through a ReturnValue parameter. After
                    // Utils.GetInt, any positive value maps to true, and zero or a negative value
                    // to false.
                    var resultIsChanged = cmd.Parameters.Add("@RETURN", SqlDbType.Int);
                    resultIsChanged.Direction = ParameterDirection.ReturnValue;
                    cmd.ExecuteNonQuery();
                    ret = Utils.GetInt(resultIsChanged.Value);
                }
            }

            return ret > 0;
        }

        /// <summary>
        /// Sets the claim flag from isClaim for the movement with this global id, in one procedure
        /// call on its own connection.
        /// </summary>
        public void SetMovementClaim(Guid idGlobalMovement, bool isClaim)
        {
            using (var conn = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_MOVEMENT_SET_CLAIM", conn) { CommandType = CommandType.StoredProcedure })
            {
                cmd.Parameters.AddWithValue("ID_MOVEMENT_GLOBAL", idGlobalMovement);
                cmd.Parameters.AddWithValue("IS_CLAIM", isClaim);

                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Under the Gardelia licence the default target store comes from its own procedure; zero
        /// when it returns NULL.
        /// </summary>
        public long GetDefaultStoreTo(long idStore, Guid? docIdGlobal = null)
        {
            // ID_INVOICE_GLOBAL is NULL when no document id is given. The store comes back through
            // the ID_STORE output parameter.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.GARDELIA))
            {
                using (var conn = new SqlConnection(dataService.ConnectionString))
                using (var cmd = new SqlCommand("USP_GET_DEFAULT_STORE_GARDELIA", conn) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.Parameters.AddWithValue("ID_STORE_FROM", idStore);
                    cmd.Parameters.AddWithValue("ID_INVOICE_GLOBAL", docIdGlobal.HasValue ? docIdGlobal.Value : (object)DBNull.Value);

                    var p = new SqlParameter("ID_STORE", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
                    cmd.Parameters.Add(p);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    return p.Value == DBNull.Value ? 0 : (long)p.Value;
                }
            }

            // Without that module licensed, the default comes from FN_STORE_DEFAULT for the
            // store's contractor. A row is returned only when the DISABLE_STORE_TYPE option equals
            // the literal in the query and the store's type has mnemocode ACC. The scalar,
            // whatever it is, is converted by Utils.GetLong.
            using (DbCommand cmd = CustomDataService.ExecText(@"
        SELECT
            DBO.FN_STORE_DEFAULT(8, S.ID_CONTRACTOR, 2, 'MAIN')
        FROM STORE S
        WHERE S.ID_STORE = @ID
        AND dbo.FN_SYS_OPTION_VALUE('DISABLE_STORE_TYPE')='Нет'
        AND EXISTS (SELECT NULL 
                    FROM STORE_TYPE ST 
                    WHERE ST.ID_STORE_TYPE_GLOBAL = S.ID_STORE_TYPE_GLOBAL
                    AND ST.MNEMOCODE = 'ACC')",
                                          CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.BigInt, idStore)))
            {
                var ret = cmd.AsScalar();
                return Utils.GetLong(ret);
            }

        }

        /// <summary>
        /// Resolves the parent through the contractor's parent global id. The result is null when
        /// the contractor is absent, has no parent or the parent row is missing.
        /// QuerySingleOrDefault throws if several contractors share that global id.
        /// </summary>
        public long? GetParentContractor(long idContractor)
        {
            const string sSql = "SELECT ID_CONTRACTOR FROM dbo.CONTRACTOR WHERE ID_CONTRACTOR_GLOBAL = (SELECT ID_CONTRACTOR_PARENT_GLOBAL FROM dbo.CONTRACTOR WHERE ID_CONTRACTOR = @idContractor)";
            using (var connection = new SqlConnection(dataService.ConnectionString))
                return connection.QuerySingleOrDefault<long?>(sSql, new { idContractor });
        }

        /// <summary>
        /// Returns the scalar function's answer for this contractor; Dapper opens and closes the
        /// connection itself.
        /// </summary>
        public bool IsContractorSelf(long idContractor)
        {
            const string sSql = "SELECT dbo.IS_CONTRACTOR_SELF (@idContractor)";
            using (var connection = new SqlConnection(dataService.ConnectionString))
                return connection.QuerySingleOrDefault<bool>(sSql, new { idContractor });
        }

        /// <summary>
        /// Returns 0 when the store does not exist, because Dapper yields default(long) for no
        /// rows.
        /// </summary>
        public long GetContractorId(long idStore)
        {
            const string sSql = "SELECT ID_CONTRACTOR FROM dbo.STORE WHERE ID_STORE = @idStore";
            using (var connection = new SqlConnection(dataService.ConnectionString))
                return connection.QuerySingleOrDefault<long>(sSql, new { idStore });
        }

        /// <summary>
        /// The Guid? return type lets a NULL result from FN_KIZ_GET_ID come back as null instead of
        /// an empty guid.
        /// </summary>
        public Guid? GetKizId(string kiz)
        {
            const string sSql = "SELECT dbo.FN_KIZ_GET_ID(@kiz)";
            using (var connetion = new SqlConnection(dataService.ConnectionString))
                return connetion.QuerySingleOrDefault<Guid?>(sSql, new { kiz });
        }

        /// <summary>
        /// Passes the movement id and dateReserve as the reservation deadline to the procedure.
        /// DeleteDeferredCheque below takes the same movement id.
        /// </summary>
        public void CreateDeferredCheque(long idMovement, DateTime dateReserve)
        {
            using (var conn = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_CREATE_DEFERRED_CHEQUE_BY_MOVEMENT", conn) { CommandType = CommandType.StoredProcedure })
            {
                cmd.Parameters.AddWithValue("ID_MOVEMENT", idMovement);
                cmd.Parameters.AddWithValue("RESERV_BEFORE", dateReserve);

                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public void DeleteDeferredCheque(long idMovement)
        {
            using (var conn = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_DELETE_DEFERRED_CHEQUE_BY_MOVEMENT", conn) { CommandType = CommandType.StoredProcedure })
            {
                cmd.Parameters.AddWithValue("ID_MOVEMENT", idMovement);

                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Joins the destination store to its store type. The result is null when the movement, the
        /// store or the type row is missing, and it throws if the joins yield several rows.
        /// </summary>
        public string GetMovementStoreToMnemocode(long idMovement)
        {
            const string sSql = @"select st.MNEMOCODE from MOVEMENT mv 
                        join STORE s on s.ID_STORE = mv.ID_STORE_TO 
                        join STORE_TYPE st on s.ID_STORE_TYPE_GLOBAL = st.ID_STORE_TYPE_GLOBAL 
                        where mv.ID_MOVEMENT = @idMovement";
            using (var connection = new SqlConnection(dataService.ConnectionString))
                return connection.QuerySingleOrDefault<string>(sSql, new { idMovement });
        }

        /// <summary>
        /// Получить ID получателя документа
        /// </summary>
        /// <param name="idMovement"></param>
        /// <returns></returns>
        public long GetMovementStoreToId(long idMovement)
        {
            // Returns 0 when no movement has this id.
            const string sSql = "select ID_STORE_TO from MOVEMENT WHERE ID_MOVEMENT = @idMovement";
            using (var connection = new SqlConnection(dataService.ConnectionString))
                return connection.QuerySingleOrDefault<long>(sSql, new { idMovement });
        }

        /// <summary>
        /// Получить последний ID созданного одновременно с переданным документом
        /// </summary>
        /// <param name="documentBaseId">ID_DOC_BASE_GLOBAL документа-основания</param>
        public long? GetMovementIdByDocumentBaseId(Guid documentBaseId)
        {
            // ORDER BY DATE DESC combined with QueryFirstOrDefault picks the most recent movement
            // based on that document. The result is null when there is none.
            const string sSql = "SELECT ID_MOVEMENT FROM dbo.MOVEMENT WHERE ID_DOC_BASE_GLOBAL = @documentBaseId ORDER BY DATE DESC";

            using (var connection = new SqlConnection(dataService.ConnectionString))
                return connection.QueryFirstOrDefault<long?>(sSql, new { documentBaseId });
        }

        /// <summary>
        /// Проверяет разрешено ли использовать указанное хранилище для акта пересчета
        /// </summary>
        /// <param name="idStore">ID проверяемого хранилища</param>
        /// <returns>Первый элемент - результат проверки, второй - текст сообщения с причиной в случае некорректного варианта</returns>
        public Tuple<bool, string> CheckStoreForActRevaluation(long idStore)
        {
            using (var conn = new SqlConnection(dataService.ConnectionString))
            {
                // Both queries share one Dapper connection. The message is fetched only for a
                // disallowed store, so an allowed store returns true with an empty string.
                var isAllow = conn.ExecuteScalar<bool>("select dbo.FN_STORE_ALLOWED_FOR_DOCUMENT(@ID_STORE, 13, 1)", new { ID_STORE = idStore });

                if (!isAllow)
                {
                    var message = conn.ExecuteScalar<string>("select dbo.FN_STORE_NOT_ALLOWED_ERROR_MESSAGE(@ID_STORE, 13, '')", new { ID_STORE = idStore });

                    return Tuple.Create(isAllow, message);
                }

                return Tuple.Create(isAllow, string.Empty);
            }
        }

        /// <summary>
        /// Получить заказ с ВБ по ID его документа.
        /// </summary>
        /// <param name="idInvoiceGlobal">ID глобальный документа</param>
        public EXTERNAL_ORDER GetExternalOrderByInvoice(Guid idInvoiceGlobal)
        {
            // TOP 1 keeps QuerySingleOrDefault from throwing on duplicate invoice rows. The result
            // is null when no invoice matches, and columns map to EXTERNAL_ORDER properties by
            // name.
            const string sSql =
                "SELECT TOP 1 ORDER_NUMBER, BUYER_FIO, BUYER_PHONE, RESERV_BEFORE FROM INVOICE WHERE ID_INVOICE_GLOBAL = @ID_INVOICE_GLOBAL";

            EXTERNAL_ORDER res;
            using (var conn = new SqlConnection(dataService.ConnectionString))
                res = conn.QuerySingleOrDefault<EXTERNAL_ORDER>(sSql, new { ID_INVOICE_GLOBAL = idInvoiceGlobal });

            return res;
        }
        /// <summary>
        /// Reads the document, item and ready-flag columns of every KIZ_ITEM row whose ID_DOCUMENT
        /// equals the movement's global id. The DataSet is mapped once and the command is disposed
        /// after mapping.
        /// </summary>
        public IEnumerable<KIZ_ITEM> LoadKizItems(Guid idMovementGlobal)
        {
            const string sSql = @"
                    SELECT 
                        KI.ID_DOCUMENT, 
                        KI.ID_DOCUMENT_ITEM, 
                        KI.IS_READY 
                    FROM KIZ_ITEM KI 
                    WHERE KI.ID_DOCUMENT = @ID_MOVEMENT_GLOBAL";
            using (var cmd = CustomDataService.ExecText(sSql, CustomDataService.CreateSqlParameter("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier, idMovementGlobal)))
            {
                var ds = cmd.AsDataSet();
                var list = new SqlLoaderEx<KIZ_ITEM>().GetList(ds.Tables[0]);
                return list;
            }
        }

        /// <summary>
        /// Identifies the movement by both its local and global ids, sends the reason, and records
        /// the current user as modifier.
        /// </summary>
        public Guid KizCancel(Guid idMovementGlobal, long idMovement, string reason)
        {
            using (var conn = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_MOVEMENT_KIZ_CANCEL", conn))
            {
                var guidParam = new SqlParameter("@ID_KIZ_CANCEL_GLOBAL", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                cmd.Parameters.Add("@ID_MODIFIER", SqlDbType.UniqueIdentifier).Value = SecurityContextEx.USER_GUID;
                cmd.Parameters.Add("@ID_MOVEMENT", SqlDbType.BigInt).Value = idMovement;
                cmd.Parameters.Add("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier).Value = idMovementGlobal;
                cmd.Parameters.Add("@KIZ_CANCEL_REASON", SqlDbType.NVarChar).Value = reason;
                cmd.Parameters.Add(guidParam);

                cmd.CommandType = CommandType.StoredProcedure;

                conn.Open();
                cmd.ExecuteNonQuery();

                // The cancellation id is read from the output parameter after execution; a NULL
                // output becomes Guid.Empty.
                return guidParam.Value != DBNull.Value ? Utils.GetGuid(guidParam.Value) : Guid.Empty;
            }
        }

        public Guid KizCancelEx(Guid movementId, string reason, out string message)
        {
            using (var conn = new SqlConnection(dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_MOVEMENT_KIZ_CANCEL_EX", conn))
            {
                var guidParam = new SqlParameter("@ID_KIZ_CANCEL_GLOBAL", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                var resultParam = new SqlParameter("@MESSAGE", SqlDbType.NVarChar, 4000) { Direction = ParameterDirection.Output };
                
                cmd.Parameters.Add("@ID_MODIFIER", SqlDbType.UniqueIdentifier).Value = SecurityContextEx.USER_GUID;
                cmd.Parameters.Add("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier).Value = movementId;
                cmd.Parameters.Add("@KIZ_CANCEL_REASON", SqlDbType.NVarChar).Value = reason;
                cmd.Parameters.Add(guidParam);
                cmd.Parameters.Add(resultParam);

                cmd.CommandType = CommandType.StoredProcedure;

                conn.Open();
                cmd.ExecuteNonQuery();
                // message is assigned before the guid is read, so the out value is set whether or
                // not a cancellation id came back; it is null when the output is unset.
                message = resultParam.Value != null && resultParam.Value != DBNull.Value ? resultParam.Value.ToString() : null;

                return guidParam.Value != DBNull.Value ? Utils.GetGuid(guidParam.Value) : Guid.Empty;
            }
        }

        /// <summary>
        /// Возвращает id поставщика даноого партию и перемещения
        /// </summary>
        /// <param name="idMovement">id перемещения</param>
        /// <returns></returns>
        public long GetIdSupplierFromIdMovement(long idMovement)
        {
            const string sql = @"SELECT L.ID_SUPPLIER
                             FROM dbo.MOVEMENT_ITEM MI
                             INNER JOIN dbo.LOT L ON L.ID_LOT = MI.ID_LOT_FROM
                             INNER JOIN dbo.MOVEMENT M ON M.ID_MOVEMENT = MI.ID_MOVEMENT
                             WHERE M.ID_MOVEMENT = @idMovement
                             ORDER BY M.DATE_MODIFIED DESC";

            // QueryFirstOrDefault takes only the first row, so when a movement's items come from
            // lots of several suppliers, one of them is returned. The result is 0 when nothing
            // matches.
            using (var conn = new SqlConnection(dataService.ConnectionString))
                return conn.QueryFirstOrDefault<long>(sql, new { idMovement });
        }

        /// <summary>
        /// Returns the invoice's ID_CONTRACTOR_SUPPLIER, or 0 when the global id matches no
        /// invoice.
        /// </summary>
        public long GetIdSupplierFromIdInvoiceGlobal(Guid idInvoiceGlobal)
        {
            const string sql = @"SELECT ID_CONTRACTOR_SUPPLIER
                                    FROM dbo.INVOICE
                                    WHERE ID_INVOICE_GLOBAL = @idInvoiceGlobal";

            using (var conn = new SqlConnection(dataService.ConnectionString))
                return conn.QueryFirstOrDefault<long>(sql, new { idInvoiceGlobal });
        }

        /// <summary>
        /// Returns the supplier of one lot, or 0 when the lot id does not exist.
        /// </summary>
        public long GetIdSupplierFromIdLot(long idLot)
        {
            const string sql = @"SELECT L.ID_SUPPLIER
                                    FROM dbo.LOT L
                                    WHERE L.ID_LOT = @idLot";
            using (var conn = new SqlConnection(dataService.ConnectionString))
                return conn.QueryFirstOrDefault<long>(sql, new { idLot });
        }

        /// <summary>
        /// Returns the DOCUMENT_STATE text of the movement, or null when the id is unknown.
        /// </summary>
        public string GetMovementState(long idMovement)
        {
            const string sql = @"SELECT DOCUMENT_STATE FROM dbo.MOVEMENT WHERE ID_MOVEMENT=@ID_MOVEMENT";

            using (var conn = new SqlConnection(dataService.ConnectionString))
                return conn.QueryFirstOrDefault<string>(sql, new { ID_MOVEMENT = idMovement });
        }
    }
}
