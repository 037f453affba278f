/*
 * Server-side logic for return-to-contractor acts. It loads a document and its items through
 * stored procedures, saves a document as XML, and moves documents between states. Each state
 * change first reloads the document and checks EDOCUMENT_STATE before it runs the matching
 * procedure. Processing first runs the robot unload step and stops quietly if that step declines.
 * It then runs the process procedure and clears the robot's unload items. All data access goes
 * through one DataService_BL per instance, and both row loaders share it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Dapper;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.Common;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Gardelia;
using ralraRex.Server.Core;
using BasePresentations = ralraRex.Kiz.Presentations.BasePresentations;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturn.Server
{
    /// <summary>
    /// Each instance owns its own data service, so the connection chosen at construction applies to
    /// every call made on that instance.
    /// </summary>
    public class ACT_RETURN_TO_CONTRACTOR_BL : ServerComponent
    {
        /// <summary>
        /// Single data service for every query here; the loaders are built over it, and
        /// SaveDocument, GetVatByGoods and GetCheckContractsOfSupplier open their own connections
        /// from its ConnectionString.
        /// </summary>
        readonly DataService_BL _dataService;
        /// <summary>
        /// Map result rows to business objects; Load uses this one for result table 0 and
        /// _loaderItem for table 1.
        /// </summary>
        readonly SqlLoader<ActReturnToContractor> _loader;
        readonly SqlLoader<ActReturnToContractorItem> _loaderItem;

        /// <summary>
        /// Builds the data service without a connection string; the other constructor passes one
        /// explicitly to DataService_BL.
        /// </summary>
        public ACT_RETURN_TO_CONTRACTOR_BL()
        {
            _dataService = new DataService_BL();
            _loader = new SqlLoader<ActReturnToContractor>(_dataService);
            _loaderItem = new SqlLoader<ActReturnToContractorItem>(_dataService);
        }

        public ACT_RETURN_TO_CONTRACTOR_BL(string connectionString)
        {
            _dataService = new DataService_BL(connectionString);
            _loader = new SqlLoader<ActReturnToContractor>(_dataService);
            _loaderItem = new SqlLoader<ActReturnToContractorItem>(_dataService);
        }

        /// <summary>
        /// Non-copy load; every state-changing method below starts with it.
        /// </summary>
        public ActReturnToContractor Load(long documentId)
        {
            return this.Load(documentId, false);
        }

        public ActReturnToContractor Load(long documentId, bool isCopy)
        {
            // An id of 0 is sent as NULL and isCopy as 1 or 0, so Load(0, false) runs the
            // procedure with NULL, 0 and Load(7, true) with 7, 1.
            var select = string.Format("EXEC USP_ACT_RETURN_TO_CONTRACTOR_LOAD {0}, {1}",
                (documentId == 0 ? "NULL" : documentId.ToString()),
                isCopy ? 1 : 0);

            using (var data = _dataService.Execute(select))
            {
                var actReturnList = _loader.GetList(data.Tables[0]);
                // The header table must hold exactly one row; zero or several rows throw an
                // exception that names the requested id.
                if (actReturnList.Count != 1)
                    throw new Exception(string.Format("Не найден документ ID={0}", documentId));

                var actReturn = actReturnList[0];
                var items = _loaderItem.GetList(data.Tables[1]);
                actReturn.Items.AddRange(items);

                // A third result table is optional; when present it is passed with the items to
                // GTINUtilsEx.AllocKiz, otherwise null is passed.
                BasePresentations.GTINUtilsEx.AllocKiz(Kz.Ext, items, data.Tables.Count > 2 ? data.Tables[2] : null, _dataService);

                return actReturn;
            }
        }

        /// <summary>
        /// Takes ids from the first column of the export procedure's first table and fully loads
        /// each one with a separate Load call, so one id that fails to load stops the whole list
        /// with Load's exception.
        /// </summary>
        public List<ActReturnToContractor> ListForExport()
        {
            var result = new List<ActReturnToContractor>();

            using (var data = _dataService.Execute("USP_ACT_RETURN_TO_CONTRACTOR_EXPORT"))
            {
                foreach (DataRow row in data.Tables[0].Rows)
                {
                    var id = Utils.GetLong(row, 0);
                    var actReturn = this.Load(id);
                    result.Add(actReturn);
                }

                return result;
            }
        }

        /// <summary>
        /// Runs the unprocess procedure for the given user; the empty using only disposes the
        /// returned data. Process calls this before it retries a Busy document.
        /// </summary>
        public void UnProcess(long documentId, Guid userId)
        {
            var select = string.Format("EXEC USP_ACT_RETURN_TO_CONTRACTOR_UNPROC {0},{1}",
                documentId,
                userId.GuidToString());

            using (_dataService.Execute(select))
            {
            }
        }

        /// <summary>
        /// Only a document that is currently Deleted can be restored; the restore itself is handed
        /// to AppManager_BL by table name.
        /// </summary>
        public void DeleteRestore(long documentId)
        {
            var actReturn = this.Load(documentId);
            if (actReturn == null)
            {
                throw new Exception(string.Format("Документ не найден (ID = {0}).", documentId));
            }

            if (actReturn.EDOCUMENT_STATE != EDocumentState.Deleted)
            {
                throw new Exception(string.Format("Документ {0} уже восстановлен.", actReturn.MNEMOCODE));
            }

            AppManager_BL appManagerBL = new AppManager_BL();
            appManagerBL.DeleteRestore("ACT_RETURN_TO_CONTRACTOR", documentId);
        }

        /// <summary>
        /// Only New documents can be marked for deletion; the user recorded is the current security
        /// context's user, not a parameter.
        /// </summary>
        public void DeleteMark(long documentId)
        {
            var actReturn = this.Load(documentId);
            if (actReturn == null)
            {
                throw new Exception(string.Format("Документ не найден (ID = {0}).", documentId));
            }

            if (actReturn.EDOCUMENT_STATE != EDocumentState.New)
            {
                throw new Exception(string.Format("Документ {0} нельзя пометить на удаление, состояние документа '{1}'.",
                        actReturn.MNEMOCODE, new DocumentState(actReturn.EDOCUMENT_STATE).Description));
            }

            var select = string.Format("EXEC USP_ACT_RETURN_TO_CONTRACTOR_DELETE {0},{1}",
                documentId,
                SecurityContextEx.USER_GUID.GuidToString());

            using (_dataService.Execute(select))
            {
            }
        }

        /// <summary>
        /// Checks run in order: deleted, already processed, then the date against the base
        /// document. Only New and Busy reach an action; any other state passes the checks and does
        /// nothing.
        /// </summary>
        public void Process(long documentId, Guid userId)
        {
            var actReturn = this.Load(documentId);
            if (actReturn == null)
            {
                throw new Exception(string.Format("Документ не найден (ID = {0}).", documentId));
            }

            if (actReturn.EDOCUMENT_STATE == EDocumentState.Deleted)
            {
                throw new Exception(string.Format("Документ {0} помечен на удаление.", actReturn.MNEMOCODE));
            }

            if (actReturn.EDOCUMENT_STATE == EDocumentState.Processed)
            {
                throw new Exception(string.Format("Документ {0} уже отработан.", actReturn.MNEMOCODE));
            }

            // One day of tolerance: a document dated 12 hours before its base document passes once
            // 24 hours are added, while one dated two days before is still a day short and is
            // rejected.
            if (actReturn.DATE.AddDays(1) < actReturn.DOCUMENT_BASE_DATE)
            {
                throw new Exception(string.Format("Дата документа {0} меньше даты документа-основания.", actReturn.MNEMOCODE));
            }

            if (actReturn.EDOCUMENT_STATE == EDocumentState.New)
            {
                // When the robot unload step returns false, the method ends without processing and
                // without an error.
                if (!new RobotBl.ActReturnRobotUnloadFunctor().UnloadFromRobot(actReturn, false))
                    return;

                var proc = string.Format("EXEC USP_ACT_RETURN_TO_CONTRACTOR_PROCESS {0},{1}",
                    documentId,
                    userId.GuidToString());

                using (_dataService.Execute(proc))
                {
                    // Unload items are cleared only after the process procedure has run without
                    // throwing.
                    RobotBl.ActReturnRobotBl.ClearUnloadItems(actReturn.Items, actReturn);
                }
            }
            // повтороная обработка, если предыдущая обработка была не удачной
            else if (actReturn.EDOCUMENT_STATE == EDocumentState.Busy)
            {
                // Busy marks an earlier run that did not finish: the document is unprocessed and
                // then processed again, and the recursive call reloads it to see the new state.
                this.UnProcess(documentId, userId);
                this.Process(documentId, userId);
            }
        }

        public long SaveDocument(ActReturnToContractor actReturn, string xmlLoggerContext)
        {
            // Runs before the document is serialized or sent to the database.
            InventorySessionLock.CheckExistsOpenedInventorySession();

            // The document is written under a root node named XML and goes to the procedure as one
            // NText parameter.
            var xmlDoc = new XmlDocument();
            var nodeXml = DalcUtils.AddNode(xmlDoc, xmlDoc, "XML", null);
            actReturn.ToXml(xmlDoc, nodeXml);

            using (var conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommandEx("USP_ACT_RETURN_TO_CONTRACTOR_SAVE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterIn("@ID_DOCUMENT", SqlDbType.BigInt, actReturn.ID_ACT_RETURN_TO_CONTRACTOR);
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDoc.InnerXml);
                    // With a null context the parameter is left off the command rather than sent
                    // as NULL.
                    if (xmlLoggerContext != null)
                    {
                        cmd.AddParameterIn("@XML_LOGGER_CONTEXT", SqlDbType.VarChar, xmlLoggerContext);
                    }

                    using (var da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        using (var ds = new DataSet())
                        {
                            da.Fill(ds);
                            // The id from the procedure's result is written back onto actReturn as
                            // well as returned, so the caller's object carries the saved id.
                            var id = ds.GetLong(0, 0, 0);
                            actReturn.ID_ACT_RETURN_TO_CONTRACTOR = id;
                            return id;
                        }
                    }
                }
            }
        }

        public string GetDocumentNumber()
        {
            return DOCUMENT_DALC.GetDocumentNumber(TABLE_DATA.ACT_RETURN_TO_CONTRACTOR);
        }

        /// <summary>
        /// Builds items from an invoice document by its numeric id; unlike the other item loaders,
        /// it does no AllocKiz step.
        /// </summary>
        public List<ActReturnToContractorItem> LoadItemsByInvoiceDocument(long documentId)
        {
            var select = string.Format("EXEC USP_ACT_RETURN_TO_CONTRACTOR_BASE {0}", documentId);

            using (var data = _dataService.Execute(select))
            {
                return this._loaderItem.GetList(data.Tables[0]);
            }
        }

        /// <summary>
        /// Looks up by the base document's Guid, quoted in the command text; a second result table,
        /// when present, goes to AllocKiz with the items.
        /// </summary>
        public List<ActReturnToContractorItem> LoadItemsByBaseDocument(Guid documentId)
        {
            var select = string.Format("USP_ACT_RETURN_TO_CONTRACTOR_ITEM_LOAD_BY_DOC '{0}'", documentId);
            using (var data = _dataService.Execute(select))
            {
                var items = this._loaderItem.GetList(data.Tables[0]);
                BasePresentations.GTINUtilsEx.AllocKiz(Kz.Ext, items, data.Tables.Count > 1 ? data.Tables[1] : null, _dataService);
                return items;
            }
        }

        public void SetExportedState(long documentId, bool state)
        {
            var select = string.Format("EXEC USP_ACT_RETURN_SET_EXPORTED_STATE {0}", documentId, state ? 1 : 0);

            using (_dataService.Execute(select))
            {
            }
        }

        /// <summary>
        /// Returns 0 when the contractor has no stores (null or empty list), otherwise the ID_STORE
        /// of the first store in the list.
        /// </summary>
        public long GetDefaultStoreForContractor(long idContractor)
        {
            var storeBL = (ralraRex.Dictionary.Server.STORE_BL)BLProvider.Instance.GetBL(typeof(ralraRex.Dictionary.Server.STORE_BL));
            var list = storeBL.ListByContractor(idContractor);
            if (list == null || list.Count == 0)
                return 0;
            return ((ralraRex.Dictionary.BusinessObjects.STORE)list[0]).ID_STORE;
        }

        public long GetDefaultStore()
        {
            // Uses the Server.Core STORE_BL type, not the Dictionary one used by the contractor
            // lookup above.
            var storeBL = (ralraRex.Server.Core.STORE_BL)BLProvider.Instance.GetBL(typeof(ralraRex.Server.Core.STORE_BL));
            return storeBL.GetDefaultStoreId();
        }

        public ActReturnToContractorItem CreateItemFromLot(Guid ID_LOT_GLOBAL)
        {
            var select = string.Format("EXEC USP_ACT_RETURN_TO_CONTRACTOR_ITEM_FROM_LOT '{0}'", ID_LOT_GLOBAL);
            using (var data = _dataService.Execute(select))
            {
                var items = this._loaderItem.GetList(data.Tables[0]);
                // The lot must yield exactly one item row; otherwise an exception names the lot
                // id.
                if (items.Count != 1)
                    throw new Exception(string.Format("Не найден лот ID = {0}", ID_LOT_GLOBAL));

                return items[0];
            }
        }

        /// <summary>
        /// Reads the tax rate of the goods' tax type and skips deleted tax types; Dapper's
        /// QuerySingleOrDefault returns 0 when no row matches and throws when more than one does.
        /// </summary>
        public decimal GetVatByGoods(long idGoods)
        {
            const string select = @"
select tt.TAX_RATE 
from dbo.TAX_TYPE tt	
	join dbo.GOODS g on g.ID_TAX_TYPE = tt.ID_TAX_TYPE
where tt.DATE_DELETED is null and g.ID_GOODS = @idGoods";

            using (var conn = new SqlConnection(_dataService.ConnectionString))
            {
                return conn.QuerySingleOrDefault<decimal>(
                    select,
                    new { idGoods });
            }
        }

        /// <summary>
        /// A missing contractor and a NULL CHECK_CONTRACTS both give false; TOP 1 keeps
        /// SingleOrDefault from ever seeing more than one row.
        /// </summary>
        public bool GetCheckContractsOfSupplier(long idSupplier)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.OpenConnection();
                var chk = conn.Query<bool?>("SELECT TOP 1 CHECK_CONTRACTS FROM CONTRACTOR WHERE ID_CONTRACTOR = @ID_SUPPLIER", new { ID_SUPPLIER = idSupplier })
                    .SingleOrDefault();

                return chk.HasValue && chk.Value;
            }
        }
    }
}
