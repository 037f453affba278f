/*
 * Wraps the stored procedures and queries behind the summary inventory document. The only shared
 * state is the data service and the two SqlLoader instances built from it; each method opens its
 * own connection or calls Execute, runs one command and disposes it. Load reads a header table and
 * a rows table into one INVENTORY_SVED, and Save sends that object's ToXml output wrapped in
 * XML/ROW elements. Delete, Restore, Proc and Unproc pass the current user's global id as the
 * modifier. The validation methods return either a bit flag or a message string, which
 * InventorySvedValidator turns into dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Linq;
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventorySved.Correct;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Inventory.Client.InventorySved
{
    public class INVENTORY_SVED_BL
    {
        /// <summary>
        /// Supplies both the connection string for direct commands and Execute for text batches
        /// that return a data set.
        /// </summary>
        private readonly DataService_BL _dataService;
        /// <summary>
        /// Maps result tables to document headers; _loaderDetail maps them to statement rows.
        /// </summary>
        private readonly SqlLoader<INVENTORY_SVED> _loader;
        private readonly SqlLoader<InventoryVedRowItem> _loaderDetail;

        #region Constructor

        public INVENTORY_SVED_BL()
        {
            _dataService = new DataService_BL();
            _loader = new SqlLoader<INVENTORY_SVED>(_dataService);
            _loaderDetail = new SqlLoader<InventoryVedRowItem>(_dataService);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Normal load with isCopy set to false.
        /// </summary>
        public INVENTORY_SVED Load(Guid itemGuid)
        {
            return Load(itemGuid, false);
        }

        public INVENTORY_SVED Load(Guid itemGuid, bool isCopy)
        {
            // Values are put straight into the EXEC text: an empty Guid becomes NULL and isCopy
            // becomes 1 or 0. For example, Guid.Empty with false gives "EXEC
            // USP_INVENTORY_SVED_GET_DOCUMENT NULL, 0".
            using (var dataSet = _dataService.Execute(string.Format("EXEC USP_INVENTORY_SVED_GET_DOCUMENT {0}, {1}",
                                                                    (itemGuid != Guid.Empty) ? ("'" + itemGuid + "'") : "NULL",
                                                                    (isCopy) ? 1 : 0)))
            {
                // The first row of table 0 is taken as the document, so an empty header table
                // makes this index throw.
                var item = _loader.GetList(dataSet.Tables[0])[0];
                // Table 1 holds the statement rows, appended to the document's Items list.
                item.Items.AddRange(_loaderDetail.GetList(dataSet.Tables[1]));
                return item;
            }
        }

        /// <summary>
        /// Удаление инвентаризации
        /// </summary>
        /// <param name="itemGuid">GUID инвентаризации</param>
        public void Delete(Guid itemGuid)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_DELETE", conn))
            {
                // The modifier is the global id of the user in the current security context.
                cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);

                // The command type must be set before execution so the name runs as a procedure.
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Восстановление инвентаризации
        /// </summary>
        /// <param name="itemGuid">GUID инвентаризации</param>
        public void Restore(Guid itemGuid)
        {
            // Same shape as Delete; only the procedure name differs.
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_RESTORE", conn))
            {
                cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);

                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }



        /// <summary>
        /// Отработать инвентаризацию
        /// </summary>
        /// <param name="itemGuid">GUID инвентаризации</param>
        public void Proc(Guid itemGuid)
        {
            // Same parameters as Delete and Restore, run against the processing procedure.
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_PROC", conn))
            {
                cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);

                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Распровести инвентаризацию
        /// </summary>
        /// <param name="itemGuid">GUID инвентаризации</param>
        public void Unproc(Guid itemGuid)
        {
            // Same parameters again, run against the procedure that reverses processing.
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_UNPROC", conn))
            {
                cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);

                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds an XML wrapper with a ROW child, fills ROW from the document and sends the whole
        /// text in one call.
        /// </summary>
        public void Save(INVENTORY_SVED item)
        {
            var doc = new XmlDocument();

            var rootNode = Utils.AddNode(doc, "XML", null);
            var node = Utils.AddNode(rootNode, "ROW", null);

            // All header fields and the ITEMS row references are written under ROW.
            item.ToXml(node);

            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_SAVE", conn))
            {
                // The full document text, including the XML root, is sent as one NText value.
                cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, doc.InnerXml);

                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the procedure's warning text, or null when it leaves none.
        /// </summary>
        public string WarningDisassembling(Guid inventoryId)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_WARNING_DISASSEMBLING", conn))
            {
                cmd.AddParameterIn("@GUID", SqlDbType.UniqueIdentifier, inventoryId);
                // @MSG is sent as DBNull and can be filled by the procedure with up to 4000
                // characters.
                var parameterMsg = cmd.Parameters.Add("@MSG", SqlDbType.NVarChar, 4000);
                parameterMsg.Direction = ParameterDirection.InputOutput;
                parameterMsg.Value = DBNull.Value;

                conn.Open();

                cmd.CommandType = CommandType.StoredProcedure;
                // Largest int value, so the default command timeout does not cut this call short.
                cmd.SqlCommand.CommandTimeout = Int32.MaxValue;
                cmd.ExecuteNonQuery();

                // Both null and DBNull map to a null result; any other value is returned as text.
                return parameterMsg.Value != null && !Equals(parameterMsg.Value, DBNull.Value) ? parameterMsg.Value.ToString() : null;
            }
        }

        /// <summary>
        /// Each row of the first result table becomes one correction entry for the given summary.
        /// </summary>
        public List<INVENTORY_SVED_CORRECT> LoadComparativeSheet(Guid inventorySvedId)
        {
            var spExec = string.Format("EXEC USP_INVENTORY_SVED_CORRECT_CS  '{0}'", inventorySvedId);
            using (var dataSet = _dataService.Execute(spExec))
            {
                var loader = new SqlLoader<INVENTORY_SVED_CORRECT>(_dataService);
                var items = loader.GetList(dataSet.Tables[0]);
                return items;
            }
        }

        public List<INVENTORY_SVED_CORRECT_ITEM> LoadComparativeSheetItems(Guid inventorySvedId, long idGoods)
        {
            // The Guid is quoted and the goods id is inserted as a plain number.
            var spExec = string.Format("EXEC USP_COMPARATIVE_SHEET  '{0}', {1}", inventorySvedId, idGoods);
            using (var dataSet = _dataService.Execute(spExec))
            {
                var loader = new SqlLoader<INVENTORY_SVED_CORRECT_ITEM>(_dataService);
                var items = loader.GetList(dataSet.Tables[0]);
                return items;
            }
        }

        /// <summary>
        /// Stores a corrected real quantity for one statement row, identified together with its
        /// statement and summary.
        /// </summary>
        public void UpdateVedItemRealQuantity(Guid inventoryVedItemId, Guid inventoryVedId, Guid inventorySvedId, decimal quantity)
        {
            // Replacing the comma keeps the literal valid SQL under cultures that use a comma
            // separator; for example, 12.5m prints as "12,5" under such a culture and is sent as
            // 12.5.
            var spExec = string.Format("EXEC USP_INVENTORY_VED_ITEM_CORRECT '{0}', '{1}', '{2}', {3}",
                                       inventoryVedItemId, inventoryVedId, inventorySvedId, quantity.ToString().Replace(",", "."));
            _dataService.Execute(spExec);
        }

        public bool ValidateOnDateDoc(Guid itemGuid)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_VALIDATE_DATE", conn))
            {
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);
                // @IS_VALID starts as true, so it stays true unless the procedure sets it
                // otherwise.
                cmd.AddParameterIO("@IS_VALID", SqlDbType.Bit, 0, true);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
                // The output is cast straight to bool, so a DBNull value left by the procedure
                // would throw here.
                return (bool)cmd.Parameters["@IS_VALID"].Value;
            }
        }

        public bool ValidateOnVedDoc(Guid itemGuid)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_VALIDATE_DATE", conn))
            {
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);
                cmd.AddParameterIO("@IS_VALID", SqlDbType.Bit, 0, true);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
                return (bool)cmd.Parameters["@IS_VALID"].Value;
            }
        }

        public IEnumerable<InventoryShortageItem> GetShortage(Guid idInventorySved)
        {
            IEnumerable<InventoryShortageItem> result;
            using (var connection = new SqlConnection(_dataService.ConnectionString))
            {
                connection.OpenConnection();
                // Dapper's Query buffers rows by default, so the result can still be enumerated
                // after the connection is disposed.
                result = connection.Query<InventoryShortageItem>("USP_INVENTORY_SVED_GET_SHORTAGE", new { ID_INVENTORY_GLOBAL = idInventorySved },
                                                                 commandType: CommandType.StoredProcedure);
            }
            return result;
        }

        /// <summary>
        /// Returns the id of a store whose type mnemocode is INV, or 0 when the query returns no
        /// row.
        /// </summary>
        public long LoadStoresInv()
        {
            // The second EXISTS does not refer to the store, so it acts as a global condition:
            // with no saved part-mode inventory session, no row comes back. With no ORDER BY,
            // which of several INV stores is returned is not fixed.
            var spExec = string.Format(@"
            select top 1 id_store from store s 
            where exists(select null from store_type st where st.ID_STORE_TYPE_GLOBAL = s.ID_STORE_TYPE_GLOBAL and st.mnemocode = 'INV')
            and exists (select null from inventory_session i where i.doc_state='SAVE' and i.doc_mode = 'part')");
            using (var dataSet = _dataService.Execute(spExec))
            {
                long id_store = 0;
                // A null data set, a missing table or an empty table all leave the result at 0.
                if (dataSet != null 
                    && dataSet.Tables.Count != 0 
                    && dataSet.Tables[0].Rows.Count != 0)
                {
                    id_store = Utils.GetLong(dataSet.Tables[0].Rows[0][0]);
                }
                return id_store;
            }
        }

        public XmlDocument GetRowColors()
        {
            using (var connection = new SqlConnection(_dataService.ConnectionString))
            {
                // Reads the INVOICE_ROW_COLORS system option as an XmlDocument; the result is null
                // if no row comes back.
                return connection.Query<XmlDocument>("SELECT dbo.FN_SYS_OPTION_VALUE('INVOICE_ROW_COLORS')").SingleOrDefault();
            }
        }

        //Получить последнюю ведомость из сводной ведомости;
        public Guid GetLastInventoryVedId(Guid fInventorySvedId)
        {
            // Newest statement first, by modification date, falling back to document date for
            // statements never modified; NOLOCK lets the read proceed without waiting on locks.
            const string getIdQuery = @"
            SELECT TOP 1 ID_INVENTORY_VED_GLOBAL
            FROM INVENTORY_VED IV(NOLOCK)
            WHERE IV.ID_INVENTORY_SVED_GLOBAL = @ID_INVENTORY_SVED_GLOBAL
            order by isnull(IV.DATE_MODIFIED, IV.DOC_DATE) desc";

            using (var connection = new SqlConnection(_dataService.ConnectionString))
            {
                // Guid.Empty when the summary has no statements.
                var id = connection.Query<Guid>(getIdQuery, new { ID_INVENTORY_SVED_GLOBAL = fInventorySvedId }).SingleOrDefault();
                return id;
            }
        }

        public bool SysOptionEnableAutoSendKiz()
        {
            const string script = "SELECT DBO.FN_SO_INVENTORY_VED_ENABLE_AUTO_SEND_KIZ()";
            using (var dataSet = _dataService.Execute(script))
            {
                // False when the data set, table or row is missing; otherwise the first cell
                // converted to bool.
                return dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0 && Utils.GetBool(dataSet.Tables[0].Rows[0][0]);
            }
        }

        public void SendKiz(Guid documentId)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_KIZ_DOCUMENT", conn))
            {
                // The document type is always sent as "DelWithdrawal".
                cmd.SqlCommand.Parameters.Add(new SqlParameter("@KIZ_DOC_TYPE", SqlDbType.NVarChar, 32)).Value = "DelWithdrawal";
                cmd.AddParameterIn("@ID_DOCUMENT", SqlDbType.UniqueIdentifier, documentId);

                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public string ValidateOnKizQty(Guid itemGuid)
        {
            var result = string.Empty;
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_VALIDATE_KIZ_QTY", conn))
            {
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);

                // @MESSAGE starts as an empty string; a non-blank value signals a violation, which
                // the validator parses as XML.
                cmd.AddParameterIO("@MESSAGE", SqlDbType.NVarChar, -1, string.Empty);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
                var tempResult = cmd.Parameters["@MESSAGE"].Value;
                // DBNull is not null here, but DBNull.ToString returns an empty string, so the
                // result is empty either way.
                if (tempResult != null)
                {
                    result = tempResult.ToString();
                }
                return result;
            }
        }

        public string ValidateOnKizNeedScan(Guid itemGuid)
        {
            var result = string.Empty;
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_VALIDATE_KIZ_NEED_SCAN", conn))
            {
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);

                // Same message protocol as ValidateOnKizQty, using the need-scan procedure.
                cmd.AddParameterIO("@MESSAGE", SqlDbType.NVarChar, -1, string.Empty);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
                var tempResult = cmd.Parameters["@MESSAGE"].Value;
                if (tempResult != null)
                {
                    result = tempResult.ToString();
                }
                return result;
            }
        }

        public bool ValidateOnKizShortage(Guid itemGuid)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_INVENTORY_SVED_VALIDATE_KIZ_SHORTAGE", conn))
            {
                cmd.AddParameterIn("@ID_INVENTORY_GLOBAL", SqlDbType.UniqueIdentifier, itemGuid);
                // Starts true; false means marked codes are missing from the statements, and the
                // validator then asks for confirmation.
                cmd.AddParameterIO("@IS_VALID", SqlDbType.Bit, 0, true);
                cmd.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
                return (bool)cmd.Parameters["@IS_VALID"].Value;
            }
        }
        #endregion

    }
}
