/*
 * Serves a warehouse API over SQL Server. Most operations validate their arguments, pack them into
 * SqlParameters or an XML payload, and run an EXTERNAL_STORE_ stored procedure through
 * CustomDataService. They map the returned rows into exchange entities and rethrow failures as
 * FaultException<GeneralFault> carrying the error message. KIZ operations instead query with
 * Dapper on their own SqlConnection and change whole documents through business-logic objects.
 * Those objects and the shared connectionString are set by the string constructor or lazily by
 * Init, so Init must run before them. AcceptKizes and DisposeKizes classify document ids table by
 * table, load each document, reconcile its KIZ lists in memory and save it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using Dapper;
using EntityFramework.Utilities;
using ralraRex.EntityFramework;
using ralraRex.EntityFramework.Entities;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.InvoiceOut;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Server;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Server;
using ralraRex.SkladAPI.ExchangeEntities;
using ralraRex.SkladAPI.Extensions;
using ralraRex.SkladAPI.InternalEntities;
using ActReturnToContractor = ralraRex.ActReturn.BusinessObjects.ActReturnToContractor;
using ActReturnToContractorItem = ralraRex.ActReturn.BusinessObjects.ActReturnToContractorItem;

namespace ralraRex.SkladAPI
{
    /// <summary>
    /// Implementation of ISkladAPIService. An instance carries one connection string and one
    /// business-logic object per document kind. Both are set either by the string constructor or on
    /// first use by Init, and the KIZ methods read them directly.
    /// </summary>
    internal class SkladAPIService : ISkladAPIService
    {
        /// <summary>
        /// Null after the parameterless constructor. Init replaces a null, empty or whitespace
        /// value with the connection string taken from a CustomDataService command. The Dapper and
        /// Entity Framework code in the KIZ region opens its connections with this value.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Rows per batch for EFBatchOperation.UpdateAll in UpdateGoodsGtins. For example, 250
        /// changed goods are written in batches of 100, 100 and 50.
        /// </summary>
        private const int batchSize = 100;
        /// <summary>
        /// Query template. {0} takes a comma-separated list of already quoted KIZ codes, and {1}
        /// takes an optional extra condition such as an ID_LOT filter, or an empty string. It
        /// returns KIZ id, lot global id and code, in that order, for lots whose adding document
        /// item the KIZ is linked to. The COLLATE clauses compare codes case-sensitively under
        /// Cyrillic_General. GetKizLotInfoList reuses the template after swapping LOT.ID_LOT_GLOBAL
        /// for LOT.ID_LOT.
        /// </summary>
        private const string getLotsForKizesQuery = @"
SELECT K.ID_KIZ_GLOBAL, LOT.ID_LOT_GLOBAL, K.GTIN_SGTIN COLLATE Cyrillic_General_CS_AS
FROM KIZ K(NOLOCK)
	inner JOIN KIZ_2_DOCUMENT_ITEM KDI(NOLOCK) ON KDI.ID_KIZ_GLOBAL = K.ID_KIZ_GLOBAL
    inner join LOT(NOLOCK) on LOT.ID_DOCUMENT_ITEM_ADD = KDI.ID_DOCUMENT_ITEM_ADD
WHERE K.GTIN_SGTIN COLLATE Cyrillic_General_CS_AS in ({0}) {1}
";

        /// <summary>
        /// The five business-logic fields are built together by InitBl from connectionString. After
        /// the parameterless constructor they stay null until Init runs, so any KIZ path that loads
        /// or saves documents calls Init first.
        /// </summary>
        private INVOICE_BL invoiceBl;
        private INVOICE_OUT_BL invoiceOutBl;
        private MOVEMENT_BL movementBl;
        private ralraRex.ActReturnBuyerPlugin.Client.NEW.Server.ACT_RETURN_FROM_BUYER_BL actReturnFromBuyerBl;
        private ralraRex.ActReturn.Server.ACT_RETURN_TO_CONTRACTOR_BL actReturnToContractorBl;

        /// <summary>
        /// Runs a trivial SELECT to prove the database is reachable. Unlike most methods here, a
        /// failure is not wrapped as a GeneralFault and reaches the caller as thrown.
        /// </summary>
        public void Ping()
        {
            var cmd = CustomDataService.ExecText("SELECT 1");
            cmd.AsNonQuery();
        }
        /// <summary>
        /// An unparsable or empty document GUID returns null without any database call. Otherwise
        /// the procedure's single result row is mapped into the DocumentItem that was added. The
        /// int quantity is sent with SqlDbType.Money, the same typing used for quantities in
        /// EditQuanityOfDocumentItem.
        /// </summary>
        public DocumentItem AddItemToMovement(string idDocumentGlobal, long idLot, int quantity)
        {
            Guid idGlobal;
            if (!Guid.TryParse(idDocumentGlobal, out idGlobal) ||
                idGlobal == Guid.Empty)
            {
                return null;
            }

            try
            {
                SqlParameter[] spParams = new SqlParameter[]
                                {
                                    CustomDataService.CreateSqlParameter(
                                        "@ID_GLOBAL",
                                            SqlDbType.UniqueIdentifier,
                                            idGlobal
                                    )
                                    , CustomDataService.CreateSqlParameter(
                                        "@ID_LOT",
                                            SqlDbType.BigInt,
                                            idLot
                                    )
                                    , CustomDataService.CreateSqlParameter(
                                        "@QUANTITY",
                                            SqlDbType.Money,
                                            quantity
                                    )
                                };
                return
                    CustomDataService.ExecStoredProc("EXTERNAL_STORE_AddItemToMovement", spParams)
                        .AsCustomDataServiceReader<GenericCollectionDataLoader<DocumentItem>>().Single;
            }
            catch (Exception exp)
            {
                // This is the error pattern used across the class. Any exception, including a
                // SqlException raised inside the procedure, is replaced by a fault whose reason is
                // only the original message text.
                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);
            }
        }
        /// <summary>
        /// Both values may be null, because they go through the nullable parameter helper. The
        /// scalar the procedure returns is turned into the answer by Utils.GetBool.
        /// </summary>
        public bool AuthenticateUser(string userName, string passwordHash)
        {
            SqlParameter[] parameters = new SqlParameter[2]
                {
                    CustomDataService.CreateNullableSqlParameter("@USER_NAME", SqlDbType.VarChar, userName),
                    CustomDataService.CreateNullableSqlParameter("@PASSWORD_HASH", SqlDbType.VarChar, passwordHash)
                };

            using (var cmd = CustomDataService.ExecStoredProc("EXTERNAL_STORE_AuthenticateUser", parameters))
            {
                var result = cmd.AsScalar();
                // Init runs after every authentication attempt, whether it succeeded or not. This
                // lets an instance made with the parameterless constructor pick up its connection
                // string and business objects before any KIZ call.
                this.Init();
                return Utils.GetBool(result);
            }
        }
        public bool CompleteDocumentWithStatus(string idDocumentGlobal, byte documentType, string idUser, bool actionType)
        {
            Guid idGlobal;
            if (!Guid.TryParse(idDocumentGlobal, out idGlobal) ||
                idGlobal == Guid.Empty)
            {
                return false;
            }

            Guid idUserGlobal;
            // The TryParse result is ignored, so a null or malformed idUser reaches the procedure
            // as Guid.Empty instead of failing.
            Guid.TryParse(idUser, out idUserGlobal);
            bool result = false;
            // The parameter is declared Output with an initial DBNull. The same object is placed
            // in the parameter array so its Value can be read back after execution.
            var outputResult = CustomDataService.CreateSqlParameter("@RESULT", SqlDbType.Int, DBNull.Value);
            outputResult.Direction = ParameterDirection.Output;
            try
            {
                // The EXEC text marks @RESULT as OUT, which is what makes the procedure's output
                // flow back into outputResult.
                CustomDataService.ExecText(@"EXEC dbo.EXTERNAL_STORE_CompleteDocumentWithStatus @ID_GLOBAL, @DOCUMENT_TYPE, @ID_USER, @ACTION_TYPE, @RESULT OUT", new[]
                {
                    CustomDataService.CreateSqlParameter(
                        "@ID_GLOBAL",
                            SqlDbType.UniqueIdentifier,
                            idGlobal
                    )
                    , CustomDataService.CreateSqlParameter(
                        "@DOCUMENT_TYPE",
                            SqlDbType.TinyInt,
                            documentType
                    )
                    , CustomDataService.CreateNullableSqlParameter(
                        "@ID_USER",
                            SqlDbType.UniqueIdentifier,
                        idUserGlobal
                    )
                    , CustomDataService.CreateSqlParameter(
                        "@ACTION_TYPE",
                            SqlDbType.Bit,
                            actionType
                    ), outputResult
                }).AsNonQuery();
                // This is read only after AsNonQuery has run the command. Before execution the
                // parameter still holds DBNull.
                result = Utils.GetBool(outputResult.Value);
            }
            catch (Exception exp)
            {

                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);

            }
            return result;
        }

        /// <summary>
        /// Sends the lot id together with series and certificate data, and returns the procedure's
        /// scalar converted by Utils.GetLong. The DateTime arguments are value types, so they
        /// always reach the nullable helper with a value; only the string fields can actually be
        /// null.
        /// </summary>
        public long CreateAndReplaceSeriesInLot(long idLot, string seriesNumber,
            DateTime bestBefore, DateTime dateProduction,
            string certificateNumber,
            string certOrg, DateTime certBegin,
            DateTime certEnd, string certComment)
        {
            try
            {
                var storedProc = CustomDataService.ExecStoredProc("EXTERNAL_STORE_CreateAndReplaceSeriesInLot",
                    CustomDataService.CreateSqlParameter("@ID_LOT", SqlDbType.BigInt, idLot),
                    CustomDataService.CreateNullableSqlParameter("@SERIES_NUMBER", SqlDbType.VarChar, seriesNumber),
                    CustomDataService.CreateNullableSqlParameter("@BEST_BEFORE", SqlDbType.DateTime, bestBefore),
                    CustomDataService.CreateNullableSqlParameter("@DATE_PRODUCTION", SqlDbType.DateTime,
                        dateProduction),
                    CustomDataService.CreateNullableSqlParameter("@CERT_NUMBER", SqlDbType.VarChar,
                        certificateNumber),
                    CustomDataService.CreateNullableSqlParameter("@ISSUED_BY", SqlDbType.VarChar, certOrg),
                    CustomDataService.CreateNullableSqlParameter("@CERT_DATE", SqlDbType.DateTime, certBegin),
                    CustomDataService.CreateNullableSqlParameter("@CERT_END_DATE", SqlDbType.DateTime, certEnd),
                    CustomDataService.CreateNullableSqlParameter("@REMARK", SqlDbType.VarChar, certComment)
                    );

                var result = storedProc.AsScalar();
                return Utils.GetLong(result);
            }
            catch (Exception exp)
            {

                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);

            }
        }
        /// <summary>
        /// Creates the movement inside the database between the two store ids. The single row the
        /// procedure returns is mapped into a Movement.
        /// </summary>
        public Movement CreateMovement(long idStoreFrom, long idStoreTo)
        {
            try
            {
                var parameters = new[]
                 {
                        CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, idStoreFrom),
                        CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, idStoreTo)
                    };

                const string spName = "EXTERNAL_STORE_CreateMovement";
                return CustomDataService.ExecStoredProc(spName, parameters)
                          .AsCustomDataServiceReader<GenericCollectionDataLoader<Movement>>().Single;
            }
            catch (Exception exp)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), exp.Message);
            }
        }

        public bool DeleteDocumentItem(string idOocumentItemGlobal)
        {
            Guid itemId;
            if (!Guid.TryParse(idOocumentItemGlobal, out itemId) ||
                 itemId == Guid.Empty)
            {
                return false;
            }

            try
            {
                var result = CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_ModifyDocumentItem",
                    CustomDataService.CreateSqlParameter(
                        "@ID_ITEM_GLOBAL",
                        SqlDbType.UniqueIdentifier,
                        itemId
                        )
                    ).AsScalar();

                return Utils.GetInt(result) == 0;
            }
            catch (Exception exp)
            {

                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);
            }
        }
        /// <summary>
        /// A bad or empty item id, or a quantity of 0 or less, returns false before any call; for
        /// example, a quantity of 0 never reaches the procedure. A positive quantity is sent as
        /// Money, and success again means a scalar result of 0.
        /// </summary>
        public bool EditQuanityOfDocumentItem(string idDocumentItemGlobal, byte documentType, byte operationType,
            int quantity, int quantityBad, int quantityShortFall)
        {
            Guid itemId;
            if (!Guid.TryParse(idDocumentItemGlobal, out itemId) ||
                 itemId == Guid.Empty)
            {
                return false;
            }

            if (quantity <= 0)
            {
                return false;
            }

            try
            {
                var result = CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_ModifyDocumentItem",
                    CustomDataService.CreateSqlParameter(
                        "@ID_ITEM_GLOBAL",
                            SqlDbType.UniqueIdentifier,
                            itemId
                        )
                     , CustomDataService.CreateSqlParameter(
                        "@QUANTITY",
                            SqlDbType.Money,
                            quantity
                    )
                    ).AsScalar();

                return Utils.GetInt(result) == 0;
            }
            catch (Exception exp)
            {

                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);
            }
        }
        /// <summary>
        /// Null is returned for an unparsable GUID and, separately, for Guid.Empty. Otherwise the
        /// single Contractor row comes from EXTERNAL_STORE_GetContractors. GetContractorsByName and
        /// GetContractorUpdates call that same procedure with other parameters.
        /// </summary>
        public Contractor GetContractorById(string idContractorGlobal)
        {
            Guid idGlobal;
            if (!Guid.TryParse(idContractorGlobal, out idGlobal))
            {
                return null;
            }
            if (idGlobal == Guid.Empty)
            {
                return null;
            }

            const string spName = "EXTERNAL_STORE_GetContractors";
            return CustomDataService.ExecStoredProc(
                    spName,
                    CustomDataService.CreateSqlParameter(
                        "@ID_GLOBAL",
                        SqlDbType.UniqueIdentifier,
                        idGlobal
                    )).AsCustomDataServiceReader<GenericCollectionDataLoader<Contractor>>().Single;
        }
        public List<Contractor> GetContractorByListId(List<string> idContractorGlobalList)
        {

            // The whole id list is serialized by the ToXml extension under the name
            // ID_CONTRACTOR_GLOBAL. It is sent as one NVarChar parameter, so all contractors are
            // fetched in a single call.
            string xmlData = idContractorGlobalList.ToXml("ID_CONTRACTOR_GLOBAL");
            const string spName = "EXTERNAL_STORE_GetContractorsList";
            var spcmd = CustomDataService.ExecStoredProc(
                spName, CustomDataService.CreateSqlParameter(
                        "@XML_DATA",
                            SqlDbType.NVarChar,
                            xmlData
                ));
            return spcmd.AsCustomDataServiceReader<GenericCollectionDataLoader<Contractor>>().Collection;

        }
        /// <summary>
        /// The name filter goes through the nullable helper, so a null contractorName is allowed
        /// here. How it filters is decided by the procedure.
        /// </summary>
        public List<Contractor> GetContractorsByName(string contractorName)
        {
            const string spName = "EXTERNAL_STORE_GetContractors";
            return CustomDataService.ExecStoredProc(
                    spName,
                    CustomDataService.CreateNullableSqlParameter(
                       "@NAME",
                           SqlDbType.VarChar,
                           contractorName
                   )).AsCustomDataServiceReader<GenericCollectionDataLoader<Contractor>>().Collection;
        }
        /// <summary>
        /// Uses the same two-step GUID check as GetContractorById and returns null for either
        /// failure. It reads EXTERNAL_STORE_GetDocuments, which GetDocumentsOfDatePeriod calls with
        /// date and type filters instead.
        /// </summary>
        public Document GetDocumentById(string idDocumentGlobal)
        {
            Guid idGlobal;
            if (!Guid.TryParse(idDocumentGlobal, out idGlobal))
            {
                return null;
            }
            if (idGlobal == Guid.Empty)
            {
                return null;
            }
            return CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_GetDocuments",
                    CustomDataService.CreateSqlParameter(
                        "@ID_GLOBAL",
                            SqlDbType.UniqueIdentifier,
                            idGlobal
                    )).AsCustomDataServiceReader<GenericCollectionDataLoader<Document>>().Single;
        }
        public DocumentItem GetDocumentItemById(string documentItemGlobalId)
        {
            Guid idGlobal;
            if (!Guid.TryParse(documentItemGlobalId, out idGlobal) ||
                 idGlobal == Guid.Empty)
            {
                throw new FaultException("неправильный идентификатор документа");
            }

            const string spName = "EXTERNAL_STORE_GetItemsOfDocument";
            return CustomDataService.ExecStoredProc(
                    spName,
                    CustomDataService.CreateSqlParameter(
                        "@ID_ITEM_GLOBAL",
                            SqlDbType.UniqueIdentifier,
                            idGlobal
                    )).AsCustomDataServiceReader<GenericCollectionDataLoader<DocumentItem>>().Single;
        }
        /// <summary>
        /// A bad id throws a plain FaultException. Otherwise the procedure runs and true is
        /// returned, since a failure arrives as a fault and never as false. PreSynchKizZz calls
        /// this for documents in the PROC state before it edits their KIZ lists.
        /// </summary>
        public bool UnlockDocument(string documentGlobalId, byte documentType)
        {
            Guid docId;
            if (!Guid.TryParse(documentGlobalId, out docId) ||
                 docId == Guid.Empty)
            {
                throw new FaultException("неправильный идентификатор документа");
            }

            try
            {
                const string spName = "EXTERNAL_STORE_UnlockDocument";
                CustomDataService.ExecStoredProc(
                    spName,
                    CustomDataService.CreateSqlParameter(
                        "@ID_GLOBAL",
                            SqlDbType.UniqueIdentifier,
                            docId
                    )).AsNonQuery();
                return true;
            }
            catch (Exception exp)
            {

                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);
            }
        }
        /// <summary>
        /// Every filter is forwarded through the nullable helper to the procedure. Only
        /// documentNumber can really be null, because the dates, bytes, short and bool are value
        /// types.
        /// </summary>
        public List<Document> GetDocumentsOfDatePeriod(DateTime dateFrom, DateTime dateTo,
            byte documentType, string documentNumber, byte operationType,
            byte storageModuleType, short dateOp, bool oneDateArg)
        {
            return CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_GetDocuments",
                      CustomDataService.CreateNullableSqlParameter("@DATE_FROM", SqlDbType.DateTime, dateFrom),
            CustomDataService.CreateNullableSqlParameter("@DATE_TO", SqlDbType.DateTime, dateTo),
            CustomDataService.CreateNullableSqlParameter("@DOCUMENT_TYPE", SqlDbType.TinyInt, documentType),
            CustomDataService.CreateNullableSqlParameter("@DOCUMENT_NUMBER", SqlDbType.VarChar, documentNumber),
            CustomDataService.CreateNullableSqlParameter("@OPERATION_TYPE", SqlDbType.TinyInt, operationType),
            CustomDataService.CreateNullableSqlParameter("@STORAGE_MODULE_TYPE", SqlDbType.TinyInt, storageModuleType),
            CustomDataService.CreateNullableSqlParameter("@DATE_OP", SqlDbType.SmallInt, dateOp),
            CustomDataService.CreateNullableSqlParameter("@ONE_DATE_ARG", SqlDbType.Bit, oneDateArg)
                ).AsCustomDataServiceReader<GenericCollectionDataLoader<Document>>().Collection;
        }
        public GoodsGroup GetGoodsGroupById(long idGroup)
        {
            return CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_GetGoodsGroups",
                    CustomDataService.CreateSqlParameter(
                        "@ID",
                            SqlDbType.BigInt,
                            idGroup
                    )).AsCustomDataServiceReader<GenericCollectionDataLoader<GoodsGroup>>().Single;
        }
        public List<GoodsGroup> GetGoodsGroupByListId(List<long> idGroupList)
        {

            // The group ids are serialized by the ToXml extension under the name ID_GOODS_GROUP
            // and sent as one NVarChar parameter to the list procedure.
            string xmlData = idGroupList.ToXml("ID_GOODS_GROUP");
            const string spName = "EXTERNAL_STORE_GetGoodsGroupsList";
            var spcmd = CustomDataService.ExecStoredProc(
                spName, CustomDataService.CreateSqlParameter(
                    "@XML_DATA",
                        SqlDbType.NVarChar,
                        xmlData
                ));
            return spcmd.AsCustomDataServiceReader<GenericCollectionDataLoader<GoodsGroup>>().Collection;
        }
        public List<GoodsGroup> GetGoodsGroupList()
        {
            // No parameter is passed, so the rows the procedure returns without filters are the
            // result.
            return CustomDataService.ExecStoredProc(
                "EXTERNAL_STORE_GetGoodsGroups"
               ).AsCustomDataServiceReader<GenericCollectionDataLoader<GoodsGroup>>().Collection;
        }
        /// <summary>
        /// Filters groups by a goods id instead of a group id, on the same procedure as
        /// GetGoodsGroupById.
        /// </summary>
        public List<GoodsGroup> GetGoodsGroupListByGoodsId(long idGoods)
        {
            return CustomDataService.ExecStoredProc(
                            "EXTERNAL_STORE_GetGoodsGroups",
                            CustomDataService.CreateSqlParameter(
                                "@ID_GOODS",
                                    SqlDbType.BigInt,
                                    idGoods
                            )).AsCustomDataServiceReader<GenericCollectionDataLoader<GoodsGroup>>().Collection;
        }
        /// <summary>
        /// Returns null, not an empty list, for a bad or empty id. Callers therefore have to treat
        /// null and an empty result as different cases. The document type is passed along with the
        /// id.
        /// </summary>
        public List<DocumentItem> GetItemsOfDocument(string idDocumentGlobal, byte documentType)
        {
            Guid idGlobal;
            if (!Guid.TryParse(idDocumentGlobal, out idGlobal) ||
                 idGlobal == Guid.Empty)
            {
                return null;
            }

            const string spName = "EXTERNAL_STORE_GetItemsOfDocument";
            return CustomDataService.ExecStoredProc(
                  spName,
                    CustomDataService.CreateSqlParameter(
                        "@ID_GLOBAL",
                            SqlDbType.UniqueIdentifier,
                            idGlobal
                    ),
                    CustomDataService.CreateSqlParameter(
                        "@DOCUMENT_TYPE",
                            SqlDbType.TinyInt,
                            documentType
                    )).AsCustomDataServiceReader<GenericCollectionDataLoader<DocumentItem>>().Collection;
        }
        /// <summary>
        /// Checks documentNumber before building any parameter. Text longer than 300 characters
        /// faults with the message, and an empty string is converted to null. Both null and empty
        /// therefore reach the procedure as DBNull.
        /// </summary>
        public List<Lot> GetLotsByNomenklatureAndSeries(long idGoods, long idSeries,
            string documentNumber)
        {
            if (documentNumber != null)
            {
                // Example: a 300-character number passes, a 301-character one raises the
                // GeneralFault. The check runs outside any try block, so that fault is not
                // rewrapped.
                if (documentNumber.Length > 300)
                {
                    throw new FaultException<GeneralFault>(new GeneralFault(),
                    "Длина строки поиска превышает длину поля \"Номер документа\" у лота");
                }
            }
            if (String.IsNullOrEmpty(documentNumber))
            {
                documentNumber = null;
            }

            const string spName = "EXTERNAL_STORE_GetLotsByNomenklatureAndSeries";
            var parameters = new[]
                {
                    CustomDataService.CreateSqlParameter(
                        "@ID_GOODS",
                            SqlDbType.BigInt,
                            idGoods
                    )
                    , 
                    CustomDataService.CreateSqlParameter(
                        "@ID_SERIES",
                            SqlDbType.BigInt,
                            idSeries
                    )
                    ,                                          
                    CustomDataService.CreateSqlParameter(
                        "@DOCUMENT_NUMBER",
                            SqlDbType.VarChar,
                            (documentNumber == null) ? DBNull.Value : (object)documentNumber
                    )
                };

            return CustomDataService.ExecStoredProc(spName, parameters)
                .AsCustomDataServiceReader<GenericCollectionDataLoader<Lot>>().Collection;
        }
        /// <summary>
        /// The lot ids are serialized by ObjectXmlSerializer.ToXml under the name ID_LOT. Only the
        /// document's InnerXml markup is sent, typed as SqlDbType.Xml.
        /// </summary>
        public List<Lot> GetLots(List<long> lotIdList)
        {
            const string spName = "EXTERNAL_STORE_GetLots";
            try
            {
                return CustomDataService.ExecStoredProc(
                                   spName,
                                   CustomDataService.CreateSqlParameter(
                                       "@XMLDATA",
                                           SqlDbType.Xml,
                                           ObjectXmlSerializer.ToXml(lotIdList, "ID_LOT").InnerXml
                                                           )
                                   ).AsCustomDataServiceReader<GenericCollectionDataLoader<Lot>>().Collection;
            }
            catch (Exception exp)
            {

                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);
            }
        }
        public Goods GetNomenklatureById(long idGoods)
        {
            const string spName = "EXTERNAL_STORE_GetNomenklature";

            return CustomDataService.ExecStoredProc(
                        spName,
                            CustomDataService.CreateSqlParameter(
                                "@ID_GOODS",
                                    SqlDbType.BigInt,
                                    idGoods
                            )).AsCustomDataServiceReader<GoodsLoader>().Single;
        }
        public List<Goods> GetNomenklatureByListId(List<long> idGoodsList)
        {
            // The goods ids become an XML string under the name ID_GOODS, which is sent as
            // NVarChar. The rows are mapped by GoodsLoader as in the single lookup.
            string xmlData = idGoodsList.ToXml("ID_GOODS");
            const string spName = "EXTERNAL_STORE_GetNomenklatureList";

            return CustomDataService.ExecStoredProc(spName, CustomDataService.CreateSqlParameter(
                    "@XML_DATA",
                    SqlDbType.NVarChar,
                    xmlData)).AsCustomDataServiceReader<GoodsLoader>().Collection;
        }
        public Series GetSeriesById(long idSeries)
        {

            // Single-row lookup on EXTERNAL_STORE_GetSeries. GetSeriesUpdates calls the same
            // procedure with @DATE_REF.
            return CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_GetSeries",
                    CustomDataService.CreateSqlParameter(
                        "@ID_SERIES",
                            SqlDbType.BigInt,
                            idSeries
                    )).AsCustomDataServiceReader<GenericCollectionDataLoader<Series>>().Single;
        }
        public List<Series> GetSeriesByListId(List<long> idSeriesList)
        {
            // The series ids are serialized under the name ID_SERIES and passed as one NVarChar
            // XML string, as the other list lookups do.
            string xmlData = idSeriesList.ToXml("ID_SERIES");
            const string spName = "EXTERNAL_STORE_GetSeriesList";

            var spcmd = CustomDataService.ExecStoredProc(
                spName, CustomDataService.CreateSqlParameter(
                        "@XML_DATA",
                            SqlDbType.NVarChar,
                            xmlData));
            return spcmd.AsCustomDataServiceReader<GenericCollectionDataLoader<Series>>().Collection;
        }
        public List<User> GetUsers()
        {
            // The procedure runs without parameters, and every returned row becomes a User.
            return CustomDataService.ExecStoredProc("EXTERNAL_STORE_GetUsers")
                .AsCustomDataServiceReader<GenericCollectionDataLoader<User>>().Collection;
        }
        public List<Store> GetWarehouses(byte storageModuleType)
        {
            // Filters stores by storage module type through the nullable helper. GetWarehouse
            // calls the same procedure with @ID_STORE for a single store.
            const string spName = "EXTERNAL_STORE_GetWarehouses";
            return CustomDataService.ExecStoredProc(spName,
                    CustomDataService.CreateNullableSqlParameter(
                                    "@STORAGE_MODULE_TYPE",
                                        SqlDbType.TinyInt,
                                        storageModuleType
                    )).AsCustomDataServiceReader<GenericCollectionDataLoader<Store>>().Collection;
        }
        public Store GetWarehouse(long idStore)
        {
            const string spName = "EXTERNAL_STORE_GetWarehouses";
            return CustomDataService.ExecStoredProc(spName,
                    CustomDataService.CreateSqlParameter(
                                    "@ID_STORE",
                                        SqlDbType.BigInt,
                                        idStore
                )
            ).AsCustomDataServiceReader<GenericCollectionDataLoader<Store>>().Single;
        }
        /// <summary>
        /// Sends the lot, an Int quantity and the document GUID. True means the scalar result
        /// converted by Utils.GetInt is 0; any other number gives false.
        /// </summary>
        public bool UnlockProductOfLot(long idLot, int qty, Guid idDocGlobal)
        {
            try
            {
                var result = CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_UnlockProductOfLot",
                    CustomDataService.CreateSqlParameter(
                        "@ID_LOT",
                        SqlDbType.BigInt,
                        idLot
                        ),
                    CustomDataService.CreateSqlParameter(
                        "@QTY",
                        SqlDbType.Int,
                        qty
                        ),
                    CustomDataService.CreateSqlParameter(
                    "@ID_DOC_GLOBAL",
                    SqlDbType.UniqueIdentifier,
                    idDocGlobal
                    )
                    ).AsScalar();
                return
                    Utils.GetInt(result) == 0;
            }
            catch (Exception exp)
            {

                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);

            }

        }
        public void UnlockLots(List<DocumentItem> lotInfoList)
        {
            try
            {
                // Builds an XML document with one ITEM element per DocumentItem, each holding the
                // upper-cased document GUID, lot id and quantity. The whole text is sent as one
                // NText parameter.
                XmlDocument xmlDocument = new XmlDocument();
                XmlNode xmlNode = xmlDocument.AddNode("XML");

                // A null or empty list is rejected before any call. Because the throw is inside
                // the try, the caller receives it as a GeneralFault carrying this message.
                if (lotInfoList == null || !lotInfoList.Any())
                {
                    throw new Exception("Входной набор не содержит данных");
                }
                foreach (DocumentItem lotInfo in lotInfoList)
                {
                    XmlNode xmlLotNode = xmlNode.AddNode("ITEM");
                    // ToUpper normalizes the GUID text to upper case before it is written into the
                    // XML.
                    xmlLotNode.AddNode("ID_DOCUMENT_GLOBAL", lotInfo.IdDocumentGlobal.ToUpper());
                    xmlLotNode.AddNode("ID_LOT", lotInfo.IdLot);
                    xmlLotNode.AddNode("QUANTITY", lotInfo.Quantity);
                }


                CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_UnlockLots",
                CustomDataService.CreateSqlParameter(
                    "@XMLDATA",
                        SqlDbType.NText,
                        xmlDocument.InnerXml
                        )
                    ).AsNonQuery();
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(),
                     e.Message);
            }
        }
        /// <summary>
        /// Three preconditions return false instead of faulting: a parsable, non-empty packet GUID;
        /// at least one document id; and non-null printer settings. Only then is BatchPrinter
        /// created for that packet.
        /// </summary>
        public bool BatchPrintingDocuments(string[] documentGlobalIndicies,
                                           string batchPrintingPacketGlobalId,
                                           byte printingMode,
                                           PrinterSettings printerSettings)
        {
            Guid batchPrintingPacketGlobalIdValue;
            if (!Guid.TryParse(batchPrintingPacketGlobalId, out batchPrintingPacketGlobalIdValue) ||
                batchPrintingPacketGlobalIdValue == Guid.Empty)
            {
                return false;
            }

            if (documentGlobalIndicies == null ||
                documentGlobalIndicies.Length == 0)
            {
                return false;
            }

            if (printerSettings == null)
            {
                return false;
            }

            try
            {
                BatchPrinter batchPrinter = new BatchPrinter(batchPrintingPacketGlobalIdValue);
                batchPrinter.Print(documentGlobalIndicies, printingMode, printerSettings);
                // True only means Print returned without an exception. Anything it throws becomes
                // a GeneralFault.
                return true;
            }
            catch (Exception exp)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);
            }
        }

        public List<Goods> GetNomenklatureUpdates(DateTime dateRef)
        {
            const string spName = "EXTERNAL_STORE_GetNomenklature";

            return CustomDataService.ExecStoredProc(
                        spName,
                            CustomDataService.CreateSqlParameter(
                                "@DATE_REF",
                                    SqlDbType.DateTime,
                                    dateRef
                            )).AsCustomDataServiceReader<GoodsLoader>().Collection;
        }
        public List<Series> GetSeriesUpdates(DateTime dateRef)
        {
            const string spName = "EXTERNAL_STORE_GetSeries";

            return CustomDataService.ExecStoredProc(
                        spName,
                            CustomDataService.CreateSqlParameter(
                                "@DATE_REF",
                                    SqlDbType.DateTime,
                                    dateRef
                            )).AsCustomDataServiceReader<GenericCollectionDataLoader<Series>>().Collection;
        }
        public List<GoodsGroup> GetGoodsGroupUpdates(DateTime dateRef)
        {
            const string spName = "EXTERNAL_STORE_GetGoodsGroups";

            return CustomDataService.ExecStoredProc(
                        spName,
                            CustomDataService.CreateSqlParameter(
                                "@DATE_REF",
                                    SqlDbType.DateTime,
                                    dateRef
                            )).AsCustomDataServiceReader<GenericCollectionDataLoader<GoodsGroup>>().Collection;
        }


        public List<Contractor> GetContractorUpdates(DateTime dateRef)
        {
            const string spName = "EXTERNAL_STORE_GetContractors";

            return CustomDataService.ExecStoredProc(
                        spName,
                            CustomDataService.CreateSqlParameter(
                                "@DATE_REF",
                                    SqlDbType.DateTime,
                                    dateRef
                            )).AsCustomDataServiceReader<GenericCollectionDataLoader<Contractor>>().Collection;
        }


        public void MakeInventory(InventoryItem[] items)
        {
            try
            {
                // The procedure is chosen from the batch content. If any item has
                // ID_LOT_GLOBAL_ROOT set, the whole batch goes to
                // EXTERNAL_STORE_MakeInventoryByRoots, otherwise to EXTERNAL_STORE_MakeInventory.
                // For example, ten items with one root set all go to the roots procedure.
                string spName = items.Any(a => a.ID_LOT_GLOBAL_ROOT != null) ? "EXTERNAL_STORE_MakeInventoryByRoots" : "EXTERNAL_STORE_MakeInventory";

                // The command is built first and executed separately by Exec. Building it first
                // lets the timeout be raised before it runs.
                using (SqlCommand cmd = CustomDataService.CreateCommandStoredProc(
                       spName,
                       CustomDataService.CreateSqlParameter(
                           "@xmldata",
                               SqlDbType.Xml,
                               ObjectXmlSerializer.ToXml(items, "ITEM").InnerXml
                           )))
                {
                    // 1800 seconds is 30 minutes, against the SqlCommand default of 30 seconds.
                    cmd.CommandTimeout = 1800;
                    CustomDataService.Exec(cmd).AsNonQuery();
                }


            }
            catch (Exception exp)
            {

                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);
            }
        }

        public void CompleteExpendingDocument(string idDocumentGlobal,
                                              byte documentType, string idUser, bool actionType, DocumentItem[] items)
        {
            #region Проверка входных параметров

            // Validation runs before the try block. A bad document id, or any item whose
            // IdDocumentItemGlobal is unparsable or empty, faults with its own message and is not
            // rewrapped.
            Guid idDocumentGlobalValue;
            if (!Guid.TryParse(idDocumentGlobal, out idDocumentGlobalValue) ||
                idDocumentGlobalValue == Guid.Empty)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), "неправильный идентификатор документа");
            }

            foreach (var documentItem in items)
            {
                Guid itemId;
                if (!Guid.TryParse(documentItem.IdDocumentItemGlobal, out itemId) ||
                    itemId == Guid.Empty)
                {
                    throw new FaultException<GeneralFault>(new GeneralFault(),
                        "неправильный идентификатор элемента документа");
                }
            }

            #endregion

            try
            {
                Guid idUserGlobal;
                // As in CompleteDocumentWithStatus, a malformed idUser is sent to the procedure as
                // Guid.Empty.
                Guid.TryParse(idUser, out idUserGlobal);

                #region Синхронизация

                XmlDocument xmlDocument = new XmlDocument();
                XmlNode rootNode = Utils.AddNode(xmlDocument, "XML");
                // The items are serialized first as ITEM elements under the XML root. ID_GLOBAL,
                // DOCUMENT_TYPE and ACTION_TYPE are then appended as siblings of them. ID_GLOBAL
                // carries the caller's original string, not the parsed Guid.
                ObjectXmlSerializer.ToXml(rootNode, items, "ITEM", true);
                Utils.AddNode(rootNode, "ID_GLOBAL", idDocumentGlobal);
                Utils.AddNode(rootNode, "DOCUMENT_TYPE", documentType);
                // The bool is written as 1 or 0, so the procedure reads a numeric flag.
                Utils.AddNode(rootNode, "ACTION_TYPE", actionType ? 1 : 0);

                var xmlParam = xmlDocument.InnerXml;
                #endregion

                CustomDataService.ExecStoredProc(
                "EXTERNAL_STORE_CompleteExpendingDocument",
                     CustomDataService.CreateSqlParameter(
                    "@xmldata",
                        SqlDbType.Xml,
                        xmlParam
                        ),
                    CustomDataService.CreateSqlParameter(
                        "@ID_USER",
                            SqlDbType.UniqueIdentifier,
                            idUserGlobal
                  )).AsNonQuery();
            }
            catch (Exception exp)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(),
                    exp.Message);
            }
        }
        public List<LotDetails> GetRootLotInfo(List<Guid> lotGuids)
        {
            // Each lot GUID becomes an ID_LOT_GLOBAL element under the XML root. The XML is built
            // before the try block, so only the database call is wrapped as a fault.
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlNode = Utils.AddNode(xmlDocument, "XML");

            foreach (Guid guid in lotGuids)
            {
                Utils.AddNode(xmlNode, "ID_LOT_GLOBAL", guid);
            }

            try
            {

                // EXTERNAL_STORE_GetLotInfo returns LotDetails rows read by LotDetailsLoader.
                // GetRootLotInfoByLeafs feeds the same procedure.
                return CustomDataService.ExecStoredProc(
                            "EXTERNAL_STORE_GetLotInfo",
                            CustomDataService.CreateSqlParameter(
                                "@XMLPARAM",
                                    SqlDbType.NText,
                                    xmlDocument.InnerXml
                                )).AsCustomDataServiceReader<LotDetailsLoader>().Collection;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        public List<LotDetails> GetRootLotInfoByLeafs(List<long> lotIds)
        {
            try
            {
                // The numeric lot ids are joined into an inline IN list; for example, ids 5 and 7
                // give "in (5,7)". An empty list produces "in ()", which SQL Server rejects, and
                // that error comes back as a fault.
                var zzz = "select ID_LOT_GLOBAL from dbo.LOT where ID_LOT in ({0})";
                var leafLotGuids = CustomDataService.ExecText(
                            string.Format(zzz, string.Join(",", lotIds))
                            ).AsCustomDataServiceReader<GuidLoader>().Collection;

                // The GUIDs found by the first query are wrapped in the same XML shape
                // GetRootLotInfo builds. The result then matches what that method would return for
                // those GUIDs.
                XmlDocument xmlDocument = new XmlDocument();
                XmlNode xmlNode = Utils.AddNode(xmlDocument, "XML");
                foreach (Guid guid in leafLotGuids)
                {
                    Utils.AddNode(xmlNode, "ID_LOT_GLOBAL", guid);
                }

                return CustomDataService.ExecStoredProc(
                            "EXTERNAL_STORE_GetLotInfo",
                            CustomDataService.CreateSqlParameter(
                                "@XMLPARAM",
                                    SqlDbType.NText,
                                    xmlDocument.InnerXml
                                )).AsCustomDataServiceReader<LotDetailsLoader>().Collection;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }


        public List<Guid> GetKizRootLotInfoByLeafs(List<long> lotIds)
        {
            try
            {
                // Returns GUIDs only, not LotDetails. For each given lot, it finds lots whose
                // ID_DOCUMENT_ITEM equals that lot's id_document_item_add, with DISTINCT removing
                // repeats. An empty id list gives "in ()" and faults.
                var zzz = @"select distinct ParentLot.ID_LOT_GLOBAL from dbo.LOT ParentLot(nolock) inner join LOT l(NOLOCK) on l.id_document_item_add = ParentLot.ID_DOCUMENT_ITEM where l.ID_LOT in ({0})";
                var query = string.Format(zzz, string.Join(",", lotIds));


                List<Guid> leafLotGuids = null;
                // Init must run before the connection is opened, because an instance made by the
                // parameterless constructor has no connection string yet.
                this.Init();
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    // The Dapper arguments are no parameters, no transaction, buffered reading,
                    // default timeout and a text command. All rows are read before the connection
                    // is disposed.
                    leafLotGuids = connection.Query<Guid>(query, null, null, true, null, CommandType.Text).ToList();
                }

                return leafLotGuids;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }



        public void OpenBox(KizContainer[] sscc, Guid idUser)
        {
            try
            {

                // Each container becomes a KIZ element with its KIZ global id and GTIN_SGTIN. The
                // user id travels as a separate UniqueIdentifier parameter to
                // EXTERNAL_STORE_KizBoxDisassemble.
                XmlDocument xmlDocument = new XmlDocument();
                XmlNode xmlNode = Utils.AddNode(xmlDocument, "XML");

                foreach (var container in sscc)
                {
                    XmlNode xmlContainerNode = Utils.AddNode(xmlNode, "KIZ");
                    Utils.AddNode(xmlContainerNode, "ID_KIZ_GLOBAL", container.ID_KIZ_GLOBAL);
                    Utils.AddNode(xmlContainerNode, "GTIN_SGTIN", container.GTIN_SGTIN);
                }

                CustomDataService.ExecStoredProc(
                    "EXTERNAL_STORE_KizBoxDisassemble",
                    CustomDataService.CreateSqlParameter(
                        "@XMLDATA",
                            SqlDbType.NText,
                            xmlDocument.InnerXml
                            ),
                     CustomDataService.CreateSqlParameter(
                    "@ID_USER",
                        SqlDbType.UniqueIdentifier,
                        idUser
                        )
                     ).AsNonQuery();
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }




        #region Kiz

        /// <summary>
        /// Leaves connectionString and all business-logic fields null. Public methods that need
        /// them call Init, which fills both on first use.
        /// </summary>
        public SkladAPIService()
        { }

        /// <summary>
        /// Builds the business-logic objects right away. A later Init then sees a non-blank string
        /// and does nothing.
        /// </summary>
        public SkladAPIService(string connectionString)
        {
            this.connectionString = connectionString;
            this.InitBl();
        }

        /// <summary>
        /// Runs once per instance in effect: only a null, empty or whitespace connectionString
        /// triggers any work. A failure while obtaining the connection is rethrown as a
        /// GeneralFault.
        /// </summary>
        private void Init()
        {
            try
            {
                if (String.IsNullOrWhiteSpace(this.connectionString))
                {
                    // Only the command's Connection.ConnectionString is used. The command is
                    // disposed as soon as that string has been copied.
                    using (var cmd = CustomDataService.CreateCommandText("select getdate()"))
                    {
                        this.connectionString = cmd.Connection.ConnectionString;
                    }
                    this.InitBl();
                }
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }


        }

        /// <summary>
        /// Creates all five business-logic objects from the current connectionString. Calling it
        /// again replaces the existing ones.
        /// </summary>
        private void InitBl()
        {
            this.invoiceBl = new INVOICE_BL(this.connectionString);
            this.invoiceOutBl = new INVOICE_OUT_BL(this.connectionString);
            this.movementBl = new MOVEMENT_BL(this.connectionString);
            this.actReturnFromBuyerBl =
                new ralraRex.ActReturnBuyerPlugin.Client.NEW.Server.ACT_RETURN_FROM_BUYER_BL(this.connectionString);
            this.actReturnToContractorBl = new ralraRex.ActReturn.Server.ACT_RETURN_TO_CONTRACTOR_BL(this.connectionString);
        }

        public Kiz KizDecode(string base64)
        {
            // ResolveKey only decodes the base64 text into bytes. The fields copied below are read
            // from the resulting KizItem.
            var decodeResult = ResolveKey(base64);
            // A decoded item whose GTIN_SGTIN is null, empty or whitespace gives null instead of a
            // Kiz.
            if (!String.IsNullOrWhiteSpace(decodeResult.GTIN_SGTIN))
            {
                var result = new Kiz()
                {
                    BARCODE = decodeResult.BARCODE,
                    GTIN = decodeResult.GTIN,
                    SGTIN = decodeResult.SGTIN,
                    GTIN_SGTIN = decodeResult.GTIN_SGTIN
                };
                return result;
            }
            return null;
        }

        private KizItem ResolveKey(string base64)
        {
            try
            {
                // Convert.FromBase64String throws FormatException for text that is not valid
                // base64. The catch turns it into a GeneralFault with that message.
                var bytes = Convert.FromBase64String(base64);
                return new KizItem()
                {
                    KIZ_BYTES = bytes
                };
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        /// <summary>
        /// Decodes like the two-argument overload, then stamps the given KIZ global id onto both
        /// ID_KIZ_GLOBAL and ID_KIZ_ITEM_GLOBAL. PreSynchKizZz uses it so each wrapped item keeps
        /// the caller's KIZ id.
        /// </summary>
        private KizItem ResolveKeySSCC(string barcode, bool isSSCC, Guid ID_KIZ_GLOBAL)
        {
            try
            {
                var keys = ResolveKeySSCC(barcode, isSSCC);
                if (keys != null)
                {
                    keys.ID_KIZ_GLOBAL = ID_KIZ_GLOBAL;
                    keys.ID_KIZ_ITEM_GLOBAL = ID_KIZ_GLOBAL;
                }
                return keys;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        /// <summary>
        /// isSSCC selects the input format. An SSCC barcode is stored as text in KIZ; anything else
        /// must be base64 and is stored as bytes in KIZ_BYTES. A non-SSCC value that is not base64
        /// therefore faults.
        /// </summary>
        private KizItem ResolveKeySSCC(string barcode, bool isSSCC)
        {
            try
            {
                KizItem item = new KizItem();
                if (!isSSCC)
                {
                    item.KIZ_BYTES = Convert.FromBase64String(barcode);
                }
                else
                {
                    item.KIZ = barcode;
                }
                return item;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        public void UpdateGoodsGtins(List<LongAndStringPair> items)
        {
            try
            {
                // Init supplies the connection string used to build the Entity Framework Model
                // context.
                Init();
                using (var context = new Model(connectionString))
                {
                    var docIds = items.Select(s => s.Key).ToList();
                    // Loads only GOODS rows whose ID_GOODS appears among the item keys. The
                    // entities are untracked, so the changes are written by EFBatchOperation and
                    // not by the context.
                    var goods = context.GOODS.AsNoTracking().Where(w => docIds.Contains(w.ID_GOODS)).ToList();
                    // Each input pair is left-joined to its goods row, keeping the new GTIN text
                    // next to the entity. Inputs whose id has no row get a null entity.
                    var inner = items.AsQueryable().LeftOuterJoin(goods.AsQueryable(),
                        x => x.Key,
                        y => y.ID_GOODS,
                        (x, y) => new Tuple<string, GOODS>(x.Value, y));
                    // Keeps pairs that have a row and whose GTIN differs under the
                    // culture-sensitive, case-sensitive String.Compare. Example: input (1,"A"),
                    // (2,"B"), (9,"C"), with goods 1 = "A", goods 2 = "X" and no goods 9, keeps
                    // only goods 2.
                    var sdsds = inner.ToList().Where(w => w.Item2 != null && String.Compare(w.Item1, w.Item2.GTIN) != 0).ToList();
                    if (sdsds.Any())
                    {
                        // Sets the new GTIN and stamps DATE_MODIFIED with local server time on
                        // every selected entity before the batch update.
                        sdsds.AsParallel().ForAll(f => { f.Item2.GTIN = f.Item1; f.Item2.DATE_MODIFIED = DateTime.Now; });

                        var zzgoods = sdsds.Select(s => s.Item2).ToList();

                        // ColumnsToUpdate limits the UPDATE to GTIN and DATE_MODIFIED, so the
                        // other columns of the untracked entities are not written.
                        EFBatchOperation.For(context, context.GOODS).UpdateAll(zzgoods, x => x.ColumnsToUpdate(c2 => c2.GTIN, c2 => c2.DATE_MODIFIED),
                            batchSize: batchSize);
                    }
                }


            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        public List<KizInfoListRow> AcceptKizes(KizContainer[] items, string idUser)
        {
            try
            {
                // Each distinct PrinotoDocumentId is turned into a quoted literal. For example,
                // two containers of one invoice and one of a return act yield two ids in the IN
                // list.
                List<Guid> documentIds = items.Select(s => s.PrinotoDocumentId).Distinct().ToList();
                string docIds = string.Join(",", documentIds.Select(s => string.Format("'{0}'", s)));
                string zzzj = string.Format(
                    "select ID_INVOICE_GLOBAL from dbo.INVOICE where ID_INVOICE_GLOBAL in ({0})",
                    docIds);

                // invoiceIds receives the ids found in dbo.INVOICE. actIds stays null unless some
                // ids were not invoices, and gtins collects the box rows returned to the caller.
                List<Guid> invoiceIds;
                List<Guid> actIds = null;
                var gtins = new List<KizInfoListRow>();


                Init();
                using (var connection = new SqlConnection(this.connectionString))
                {
                    connection.Open();
                    invoiceIds = connection.Query<Guid>(zzzj).ToList();
                    // A count mismatch means at least one id was not found as an invoice. Only
                    // those leftover ids are looked up in ACT_RETURN_TO_BUYER. Ids found in
                    // neither table are dropped without an error.
                    if (invoiceIds.Count != documentIds.Count)
                    {
                        var zzz = documentIds.AsQueryable();

                        // Except runs only when some invoices were found. With none, every id is
                        // checked as an act.
                        if (invoiceIds.Any())
                        {
                            zzz = zzz.Except(invoiceIds);
                        }

                        var zzident = zzz.ToList();
                        docIds = string.Join(",", zzident.Select(s => string.Format("'{0}'", s)));
                        zzzj = string.Format(
                            "select ID_ACT_RETURN_TO_BUYER_GLOBAL from dbo.ACT_RETURN_TO_BUYER where ID_ACT_RETURN_TO_BUYER_GLOBAL in ({0})",
                            docIds);

                        actIds = connection.Query<Guid>(zzzj).ToList();
                    }
                }

                // Invoices are synchronized as document type 2 with gtins collecting box lot rows.
                // Acts use type 12 and pass null, because that branch of PreSynchKizZz never adds
                // rows. Example: invoices A and B plus act C yield rows only from A and B.
                if (invoiceIds.Any())
                {
                    var kiZzZ = items.Where(w => invoiceIds.Contains(w.PrinotoDocumentId)).ToArray();
                    // True makes the incoming KIZ set replace each document item's list: missing
                    // codes are added and codes absent from the input are removed.
                    PreSynchKizZz(kiZzZ, true, 2, idUser, gtins);
                }
                if (actIds != null && actIds.Any())
                {
                    var kiZzZ = items.Where(w => actIds.Contains(w.PrinotoDocumentId)).ToArray();
                    PreSynchKizZz(kiZzZ, true, 12, idUser, null);
                }

                return gtins;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }


        private void PreSynchKizZz(KizContainer[] items, bool makeOnlyIncomingFromSklad, long documentType,
            string idUser, List<KizInfoListRow> kizBoxLotInfoList)
        {
            Init();
            // Wraps each container into a KizItemWrapper holding the decoded key, document id and
            // item id. The wrappers are grouped by document id into one KizDocumentWrapper per
            // distinct document. Items whose decoded key is null are filtered out.
            var zz = items.Select(s =>
            {
                var wrapper = new KizItemWrapper
                {
                    ID_DOCUMENT_GLOBAL = s.PrinotoDocumentId,
                    ID_DOCUMENT_ITEM_GLOBAL = s.PrinotoDocumentItemId,
                    KI = ResolveKeySSCC(s.BARCODE, s.IsSSCC, s.ID_KIZ_GLOBAL)
                };
                // The caller's QUANTITY is copied only when the decoded item reports a non-blank
                // SSCC. Other items keep the quantity KizItem starts with.
                if (wrapper.KI != null && !String.IsNullOrWhiteSpace(wrapper.KI.SSCC))
                {
                    wrapper.KI.QUANTITY = s.QUANTITY;
                }
                return wrapper;
            })
                .Where(w => w.KI != null)
                .GroupBy(u => u.ID_DOCUMENT_GLOBAL)
                .ToDictionary(g => g.Key, g => g.ToList())
                .Select(s => new KizDocumentWrapper
                {
                    ID_DOCUMENT_GLOBAL = s.Key,
                    Items = s.Value
                })
                .ToList();


            Guid idUserFinal = Guid.Empty;
            string context = null;
            // A malformed idUser leaves idUserFinal as Guid.Empty. No action-log context is then
            // built, and Proc still runs with the empty id.
            bool parseResult = Guid.TryParse(idUser, out idUserFinal);


            // Only types 2 and 12 are handled. Any other documentType groups the input and then
            // changes nothing.
            if (documentType == 2)
            {
                foreach (var item in zz)
                {
                    var document = this.invoiceBl.Load(item.ID_DOCUMENT_GLOBAL);
                    var items2 = document.Items.ToList<ISimpleKizEntity>();
                    // SynKizes compares the loaded items' current KIZ lists with the incoming
                    // ones. It returns additions and removals keyed by document item id.
                    var sss = this.SynKizes(item, items2, makeOnlyIncomingFromSklad);

                    var kizItemsToAdd = sss.Item1;
                    var kizItemsToRemove = sss.Item2;

                    // Documents with no additions and no removals are not unlocked, saved,
                    // processed, or queried for box rows.
                    if (kizItemsToAdd.Any() || kizItemsToRemove.Any())
                    {
                        if (parseResult)
                        {
                            // The context is built once the first changed document is met. It is
                            // then reused for later documents of the same call.
                            context = ActionLogger.GetXmlContext("INVOICE", idUserFinal);
                        }

                        // A document in the PROC state is unlocked through UnlockDocument and then
                        // reloaded. Because the changes are keyed by item id, they can be applied
                        // to the fresh copy.
                        if (document.DOCUMENT_STATE == "PROC")
                        {
                            this.UnlockDocument(item.ID_DOCUMENT_GLOBAL.ToString(), Convert.ToByte(documentType));
                            document = this.invoiceBl.Load(item.ID_DOCUMENT_GLOBAL);
                        }

                        // The changes go onto the items of the reloaded or original document. The
                        // document is then saved with the logging context and processed again for
                        // the user.
                        SynchronizeKizes(kizItemsToAdd, kizItemsToRemove, makeOnlyIncomingFromSklad,
                            document.Items.ToList<ISimpleKizEntity>());
                        this.invoiceBl.Save(document, context, false);
                        this.invoiceBl.Proc(item.ID_DOCUMENT_GLOBAL, idUserFinal);
                        // Box rows are gathered only for invoices that actually changed.
                        // kizBoxLotInfoList must be non-null on this path, which AcceptKizes
                        // ensures by passing its gtins list.
                        kizBoxLotInfoList.AddRange(this.InternalGetKizLotInfoListOfBoxes(item.ID_DOCUMENT_GLOBAL));
                    }
                }
            }
            else if (documentType == 12)
            {
                foreach (var item in zz)
                {
                    // Same flow as the invoice branch, but it loads through actReturnFromBuyerBl,
                    // checks DOC_STATE, and saves without an action-log context.
                    var document = this.actReturnFromBuyerBl.Load(item.ID_DOCUMENT_GLOBAL, false);
                    var items2 = document.Items.ToList<ISimpleKizEntity>();
                    var sss = this.SynKizes(item, items2, makeOnlyIncomingFromSklad);

                    var kizItemsToAdd = sss.Item1;
                    var kizItemsToRemove = sss.Item2;

                    if (kizItemsToAdd.Any() || kizItemsToRemove.Any())
                    {
                        if (document.DOC_STATE == "PROC")
                        {
                            this.UnlockDocument(item.ID_DOCUMENT_GLOBAL.ToString(), Convert.ToByte(documentType));
                            document = this.actReturnFromBuyerBl.Load(item.ID_DOCUMENT_GLOBAL, false);
                        }

                        SynchronizeKizes(kizItemsToAdd, kizItemsToRemove, makeOnlyIncomingFromSklad,
                            document.Items.ToList<ISimpleKizEntity>());
                        this.actReturnFromBuyerBl.Save(document);
                        this.actReturnFromBuyerBl.Proc(item.ID_DOCUMENT_GLOBAL, idUserFinal);
                    }
                }
            }
        }

        /// <summary>
        /// For each item, every KIZ link whose ID_DOCUMENT_ITEM or ID_DOCUMENT differs from this
        /// item and the given document is re-pointed to them. KIZes just moved from another
        /// document are then saved under their new owner.
        /// </summary>
        private void SynchronizeKizItemsBeforeSave(List<ISimpleKizEntity> items, Guid iD_DOCUMENT)
        {
            foreach (ISimpleKizEntity item in items)
            {
                var sss = item.Kiz.Where(w => w.ID_DOCUMENT_ITEM != item.ID_DOCUMENT_ITEM || w.ID_DOCUMENT != iD_DOCUMENT).ToList();

                if (sss.Any())
                {
                    foreach (var kizItem in sss)
                    {
                        kizItem.ID_DOCUMENT = iD_DOCUMENT;
                        kizItem.ID_DOCUMENT_ITEM = item.ID_DOCUMENT_ITEM;
                    }
                }
            }
        }

        /// <summary>
        /// Applies SynKizes' output to items matched by ID_DOCUMENT_ITEM. Additions are appended to
        /// that item's Kiz list. When makeOnlyIncomingFromSklad is set, existing KIZes whose
        /// GTIN_SGTIN_SSCC appears in that item's removal list are removed. Items without an entry
        /// stay untouched.
        /// </summary>
        private void SynchronizeKizes(List<Tuple<Guid, List<KizItem>>> kizItemsToAdd, List<Tuple<Guid, List<KizItem>>> kizItemsToRemove, bool makeOnlyIncomingFromSklad, List<ISimpleKizEntity> items)
        {
            var tmp = items.Join(kizItemsToAdd, invoiceItems => invoiceItems.ID_DOCUMENT_ITEM, toAdd => toAdd.Item1, (invoiceItems, toAdd) => new { Item = invoiceItems, KizZzes = toAdd.Item2 }).AsParallel().ToList();

            foreach (var tmp2 in tmp)
            {
                tmp2.Item.Kiz.AddRange(tmp2.KizZzes);
            }
            if (makeOnlyIncomingFromSklad)
            {
                var sssss = items.Join(kizItemsToRemove, invoiceItems => invoiceItems.ID_DOCUMENT_ITEM, toAdd => toAdd.Item1, (invoiceItems, toAdd) => new { Item = invoiceItems, KizZzes = toAdd.Item2 }).AsParallel().ToList();
                foreach (var invoiceItemsT in sssss)
                {
                    // Matching is by code value, so every existing KIZ with a listed code is
                    // removed, duplicates included. The matches are collected first, so Remove
                    // does not change the list being scanned.
                    var inFinal = invoiceItemsT.Item.Kiz.AsParallel().Where(w => invoiceItemsT.KizZzes.Select(s => s.GTIN_SGTIN_SSCC).Contains(w.GTIN_SGTIN_SSCC)).ToList();
                    foreach (var kizFfF in inFinal)
                    {
                        invoiceItemsT.Item.Kiz.Remove(kizFfF);
                    }
                }
            }
        }

        /// <summary>
        /// Returns (additions, removals), each a list of (document item id, KIZes) that holds only
        /// non-empty entries. Codes present only in the input become additions. Codes present only
        /// on the item become removals when makeOnlyIncomingFromSklad is set. Codes present in both
        /// stay as they are. Example: existing {A,B} and incoming {B,C} give add {C} and remove
        /// {A}.
        /// </summary>
        private Tuple<List<Tuple<Guid, List<KizItem>>>, List<Tuple<Guid, List<KizItem>>>> SynKizes(KizDocumentWrapper document, List<ISimpleKizEntity> items, bool makeOnlyIncomingFromSklad)
        {
            // Incoming wrappers are grouped by their document item id. Wrappers for items the
            // document does not contain never match and are ignored.
            var edsf = document.Items.GroupBy(u => u.ID_DOCUMENT_ITEM_GLOBAL).ToDictionary(g => g.Key, g => g.ToList()).ToList();

            // Each document item is left-joined to its incoming group. An item with no group gets
            // an empty incoming list; with makeOnlyIncomingFromSklad set, this marks all of its
            // existing KIZes for removal.
            var oo = items.AsQueryable().LeftOuterJoin(edsf.AsQueryable(), x => x.ID_DOCUMENT_ITEM, y => y.Key, (x, y) => new
            {
                Item = x,
                KizItemsExists = x.Kiz,
                KizItemsIncoming = y.Value != null ? y.Value.Select(s => s.KI).ToList() : new List<KizItem>()
            })
                .ToList();

            List<Tuple<Guid, List<KizItem>>> asDdToInvoice = new List<Tuple<Guid, List<KizItem>>>();
            List<Tuple<Guid, List<KizItem>>> toRemove = new List<Tuple<Guid, List<KizItem>>>();


            foreach (var inFinal in oo)
            {
                var forParams1Join = inFinal.KizItemsExists
                    .Select(s => s.GTIN_SGTIN_SSCC)
                    .Distinct()
                    .ToList();

                var forParams2Join = inFinal.KizItemsIncoming
                    .Select(s => s.GTIN_SGTIN_SSCC)
                    .Distinct()
                    .ToList();

                // Union of existing and incoming codes, so every code appears once as the key of
                // the two left joins below.
                var forParams1 = forParams1Join.Union(forParams2Join).Distinct().ToList();

                // One row per code and matching existing KIZ, or a null KizItemExists when the
                // item does not hold that code yet.
                var yy = forParams1.AsQueryable().LeftOuterJoin(inFinal.KizItemsExists.AsQueryable(),
                    x => x,
                    y => y.GTIN_SGTIN_SSCC,
                    (x, y) => new { GTIN_SGTIN_SSCC = x, KizItemExists = y });

                // Adds the matching incoming KIZ, or null, to each row. A code matching several
                // entries on either side yields one row per combination.
                var yyy = yy.LeftOuterJoin(inFinal.KizItemsIncoming.AsQueryable(),
                    x => x.GTIN_SGTIN_SSCC,
                    y => y.GTIN_SGTIN_SSCC,
                    (x, z) => new { x.GTIN_SGTIN_SSCC, x.KizItemExists, KizItemsIncoming = z })
                    .ToList();

                // Rows with an incoming KIZ and no existing one give the KizItem objects to append
                // for this item.
                var invoieItemsJoin = yyy
                    .AsParallel()
                    .Where(w => w.KizItemExists == null && w.KizItemsIncoming != null)
                    .Select(s => s.KizItemsIncoming).ToList();

                if (invoieItemsJoin.Any())
                {
                    asDdToInvoice.Add(new Tuple<Guid, List<KizItem>>(inFinal.Item.ID_DOCUMENT_ITEM, invoieItemsJoin));
                }

                if (makeOnlyIncomingFromSklad)
                {
                    // Rows with an existing KIZ and no incoming one give the KizItem objects to
                    // remove for this item.
                    var invoieItemsJoinRemove = yyy
                        .AsParallel()
                        .Where(w => w.KizItemExists != null && w.KizItemsIncoming == null)
                        .Select(s => s.KizItemExists).ToList();

                    if (invoieItemsJoinRemove.Any())
                    {
                        toRemove.Add(new Tuple<Guid, List<KizItem>>(inFinal.Item.ID_DOCUMENT_ITEM, invoieItemsJoinRemove));
                    }
                }
            }

            return new Tuple<List<Tuple<Guid, List<KizItem>>>, List<Tuple<Guid, List<KizItem>>>>(asDdToInvoice, toRemove);
        }

        public void DisposeKizes(Guid[] docIds, KizContainer[] kiZzZ, string idUser)
        {
            try
            {
                // Init must run first, because SmashKizesBetweenInvoicesOut reads connectionString
                // and the business-logic fields directly.
                this.Init();
                this.SmashKizesBetweenInvoicesOut(docIds, kiZzZ, idUser);
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        /// <summary>
        /// Привязка кизов к документам расхода
        /// </summary>
        /// <param name="kiZzZ">Список кизов с ID документов</param>
        /// <param name="idUser">Пользователь выполняющий операцию</param>
        public void AttachKizesAtExpendingDocuments(KizContainer[] kiZzZ, string idUser)
        {
            try
            {
                var xml = new XmlDocument();

                // Корневой элемент
                XmlNode root = xml.AddNode("XML");

                // Собираем все ID кизов и вставляем теги
                foreach (var kiz in kiZzZ)
                {
                    var kizNode = root.AddNode("KIZ");
                    kizNode.AddNode("ID_DOCUMENT_GLOBAL", kiz.PrinotoDocumentId);
                    kizNode.AddNode("ID_DOCUMENT_ITEM_GLOBAL", kiz.PrinotoDocumentItemId);
                    kizNode.AddNode("GTIN_SGTIN", kiz.GTIN_SGTIN);
                    kizNode.AddNode("QUANTITY", kiz.QUANTITY);
                    // IS_SSCC is written as the text 1 or 0. No document is loaded here, and the
                    // procedure receives the raw container data.
                    kizNode.AddNode("IS_SSCC", kiz.IsSSCC ? "1" : "0");
                    kizNode.AddNode("ID_KIZ_GLOBAL", kiz.ID_KIZ_GLOBAL);
                }

                CustomDataService.ExecStoredProc(
                    "[dbo].[EXTERNAL_STORE_AttachKizesToExpendingDocuments]",
                CustomDataService.CreateSqlParameter(
                    "@XMLDATA",
                        SqlDbType.NText,
                        xml.InnerXml
                    )
                ).AsNonQuery();
            }
            catch (Exception exception)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), exception.Message);
            }
        }

        private void SmashKizesBetweenInvoicesOut(Guid[] docIds, KizContainer[] kiZzZ, string idUser)
        {
            // The document ids become quoted literals for the movement lookup. Ids not found there
            // are re-queried as outgoing invoices and then as returns to contractor.
            var docsIds = string.Join(",", docIds.Select(s => string.Format("'{0}'", s)));
            var sss = string.Format("select ID_MOVEMENT, ID_MOVEMENT_GLOBAL from dbo.MOVEMENT where ID_MOVEMENT_GLOBAL in ({0})", docsIds);
            List<Guid> moveIds = null;
            List<Tuple<long, Guid>> final1;
            List<Tuple<long, Guid>> final = null;

            String connectionString = this.connectionString;
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();

                // Dapper splits the two columns into long and Guid, and Tuple.Create pairs them as
                // (internal id, global id) for loading through movementBl.
                final1 = connection.Query<long, Guid, Tuple<long, Guid>>(sss, Tuple.Create, null, null, true,
                    "*").ToList();

                // Later lookups run only for ids still unmatched. moveIds holds the matched
                // INVOICE_OUT global ids and final holds return acts. Both stay null when
                // movements account for every id.
                if (final1.Count != docIds.Length)
                {
                    var aaa222 = docIds.AsQueryable();
                    if (final1.Any())
                    {
                        aaa222 = aaa222.Except(final1.Select(s => s.Item2));
                    }

                    var aaaasssss = aaa222.ToList();
                    docsIds = string.Join(",", aaaasssss.Select(s => string.Format("'{0}'", s)));
                    
                    sss = string.Format(
                        "select ID_INVOICE_OUT_GLOBAL from dbo.INVOICE_OUT where ID_INVOICE_OUT_GLOBAL in ({0})",
                        docsIds);

                    moveIds = connection.Query<Guid>(sss).ToList();
                    // Example: 5 ids, with 2 found as movements and 2 as outgoing invoices; 2 + 2
                    // != 5, so the remaining id is looked up in ACT_RETURN_TO_CONTRACTOR.
                    if (final1.Count + moveIds.Count != docIds.Length)
                    {
                        var aaa = docIds.AsQueryable();
                        if (final1.Any())
                        {
                            aaa = aaa.Except(final1.Select(s => s.Item2));
                        }
                        if (moveIds.Any())
                        {
                            aaa = aaa.Except(moveIds);
                        }

                        var aaaa11111 = aaa.ToList();
                        docsIds = string.Join(",", aaaa11111.Select(s => string.Format("'{0}'", s)));
                        sss = string.Format("select ID_ACT_RETURN_TO_CONTRACTOR, ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL from dbo.ACT_RETURN_TO_CONTRACTOR where ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL in ({0})", docsIds);

                        final = connection.Query<long, Guid, Tuple<long, Guid>>(sss, Tuple.Create, null, null, true,
                        "*").ToList();
                    }
                }
            }


            // aaqqq maps every loaded document object to its KIZ-bearing items. itemDocumentIds
            // maps each such item back to its document's global id, which
            // SynchronizeKizItemsBeforeSave needs. lotsWithKizesFrom collects the source lots.
            Dictionary<object, List<IKizEntity>> aaqqq = new Dictionary<object, List<IKizEntity>>();
            Dictionary<IKizEntity, Guid> itemDocumentIds = new Dictionary<IKizEntity, Guid>();
            var lotsWithKizesFrom = new List<long>();

            Dictionary<INVOICE_OUT, List<IKizEntity>> invs = new Dictionary<INVOICE_OUT, List<IKizEntity>>();
            if (moveIds != null)
            {
                foreach (var i in moveIds.ToList())
                {
                    var invLoaded = this.invoiceOutBl.Load(i);
                    List<IKizEntity> itemsList = new List<IKizEntity>();
                    List<long> lotsFrom = new List<long>();
                    // For outgoing invoices only IS_KIZ items take part, and ID_LOT is their
                    // source lot.
                    invLoaded.Items.Where(w => w.IS_KIZ).ForEach(
                       ioi =>
                       {
                           itemsList.Add(ioi);
                           lotsFrom.Add(ioi.ID_LOT);
                       });
                    invs.Add(invLoaded, itemsList);
                    aaqqq.Add(invLoaded, itemsList);
                    itemsList.ForEach(it => itemDocumentIds[it] = i);
                    lotsWithKizesFrom.AddRange(lotsFrom);
                }
            }

            Dictionary<MOVEMENT_SKLAD, List<IKizEntity>> zzee = new Dictionary<MOVEMENT_SKLAD, List<IKizEntity>>();
            foreach (var tuple in final1)
            {
                var move2 = this.movementBl.Load(tuple.Item1);
                // For movements every item takes part, and the source lot is ID_LOT_FROM.
                List<IKizEntity> itemsList = move2.Items.ToList<IKizEntity>();
                zzee.Add(move2, itemsList);
                aaqqq.Add(move2, itemsList);
                itemsList.ForEach(it => itemDocumentIds[it] = tuple.Item2);
                var lotsInMov = move2.Items.Select(s => s.ID_LOT_FROM).ToList();
                lotsWithKizesFrom.AddRange(lotsInMov);
            }

            Dictionary<ActReturnToContractor, List<IKizEntity>> dwww = new Dictionary<ActReturnToContractor, List<IKizEntity>>();
            if (final != null)
            {
                foreach (var tuple in final)
                {
                    var act2 = this.actReturnToContractorBl.Load(tuple.Item1);
                    List<IKizEntity> itemsList = new List<IKizEntity>();
                    List<long> lotsFrom = new List<long>();
                    // Return acts are handled like outgoing invoices: IS_KIZ items only, with
                    // ID_LOT as the source lot.
                    act2.Items.Where(w => w.IS_KIZ).ForEach(
                        ioi =>
                        {
                            itemsList.Add(ioi);
                            lotsFrom.Add(ioi.ID_LOT);
                        });
                    dwww.Add(act2, itemsList);
                    aaqqq.Add(act2, itemsList);
                    itemsList.ForEach(it => itemDocumentIds[it] = tuple.Item2);
                    lotsWithKizesFrom.AddRange(lotsFrom);
                }
            }

            List<KizItem> kizArray = new List<KizItem>();
            foreach (var kizContainer in kiZzZ)
            {
                // Each container is decoded without a KIZ id, and its quantity is copied onto the
                // item. The KIZ and lot ids are filled from the database match below.
                var decodeResult = ResolveKeySSCC(kizContainer.BARCODE, kizContainer.IsSSCC);
                decodeResult.QUANTITY = kizContainer.QUANTITY;
                kizArray.Add(decodeResult);
            }

            // The lookup is restricted to the source lots gathered above. If none were gathered,
            // the query has no lot filter and any linked lot can match.
            var gggtjjjtt = this.GetLotsForKizes(kizArray, lotsWithKizesFrom);

            // Rows are matched to decoded KIZes by the same key GetLotsForKizes put into the IN
            // list. KIZes with no matching row keep whatever ID_LOT_GLOBAL they had.
            var fftrrs = gggtjjjtt.Join(kizArray,
                l => l.Item3,
                k => GetKIZKeyFieldValue(k),
                (l, k) => new
                {
                    l,
                    k
                }).ToList();

            fftrrs.AsParallel().ForAll(f =>
            {
                f.k.ID_LOT_GLOBAL = f.l.Item2;
                f.k.ID_KIZ_GLOBAL = f.l.Item1;
            });

            // Groups the decoded KIZes by lot. The list for each lot is the pool that items of
            // that lot draw from below.
            var groupedKiz2 = kizArray.GroupBy(g => g.ID_LOT_GLOBAL).ToList();
            var kizesGroupedByLot = groupedKiz2.ToDictionary(g => g.Key, g => g.ToList());

            var aaq = aaqqq.Values.ToList().SelectMany(s => s).ToList();

            // Every KIZ list of every loaded item is cleared first. After saving, each item holds
            // only the KIZes assigned in this call.
            foreach (var ss in aaq)
            {
                ss.Kiz.Clear();
            }

            // Keeps items whose lot has incoming KIZes, or every item if there are no KIZ groups
            // at all, and groups them by lot.
            var dfdw = aaq.Where(
                w =>
                !kizesGroupedByLot.Keys.Any() || kizesGroupedByLot.Keys.Contains(w.ID_LOT_GLOBAL))
                .GroupBy(g => g.ID_LOT_GLOBAL).ToDictionary(g => g.Key, g => g.ToList());



            foreach (var keyValue in kizesGroupedByLot.Keys)
            {
                var asdf = kizesGroupedByLot[keyValue];
                List<IKizEntity> sdf;
                if (dfdw.TryGetValue(keyValue, out sdf))
                {
                    // Only items with positive QUANTITY and fewer KIZes than QUANTITY take more.
                    // Since the lists were just cleared, this means every item with QUANTITY above
                    // zero.
                    var efst = sdf.Where(w => w.Kiz.Count < w.QUANTITY && w.QUANTITY > 0).ToList();
                    foreach (var invoiceItem in efst)
                    {
                        // Example: QUANTITY 5, nothing assigned yet, and 3 KIZes left in the lot
                        // gives min(5, 3) = 3. The next item of that lot then takes 0.
                        // Convert.ToInt32 rounds a fractional quantity to even, so 2.5 becomes 2.
                        var countTake = Math.Min(Convert.ToInt32(invoiceItem.QUANTITY) - invoiceItem.Kiz.Count,
                            asdf.Count);


                        var kizzesToAdd = asdf.Take(countTake).ToList();

                        invoiceItem.Kiz.AddRange(kizzesToAdd);

                        // The item and its new KIZes are re-pointed to the owning document found
                        // through itemDocumentIds, before that document is saved.
                        this.SynchronizeKizItemsBeforeSave(new List<ISimpleKizEntity>() {invoiceItem},
                            itemDocumentIds[invoiceItem]);

                        // Removes the taken KIZes from the lot's pool so each is given out once.
                        // When nothing was taken, the predicate matches every entry and the pool
                        // is emptied.
                        asdf.RemoveAll(r => !kizzesToAdd.Any() || kizzesToAdd.Contains(r));
                    }

                }
            }

            Guid idUserFinal = Guid.Empty;
            string context = null;
            bool parseResult = Guid.TryParse(idUser, out idUserFinal);

            // Outgoing invoices are saved with an INVOICE_OUT log context when idUser parses.
            // Movements are saved without a context. Acts build their own ActReturnToContractor
            // context, which overwrites the shared variable.
            if (invs.Any())
            {
                if (parseResult)
                {
                    context = ActionLogger.GetXmlContext("INVOICE_OUT", idUserFinal);
                }

                foreach (var doc in invs.Keys)
                {
                    this.invoiceOutBl.Save(doc, context, idUserFinal, ECreateDocReserve.CREATE_NOTHING);
                }
            }

            if (zzee.Any())
            {
                foreach (var doc in zzee.Keys)
                {
                    this.movementBl.Save(doc);
                }
            }

            if (dwww.Any())
            {
                if (parseResult)
                {
                    context = ActionLogger.GetXmlContext("ActReturnToContractor", idUserFinal);
                }

                foreach (var doc in dwww.Keys)
                {
                    this.actReturnToContractorBl.SaveDocument(doc, context);
                }
            }
        }

        private List<Tuple<Guid, Guid, string>> GetLotsForKizes(List<KizItem> kizes, List<long> onlyThisLots)
        {
            // Each KIZ's key, taken from GetKIZKeyFieldValue, is quoted by SqlQuote for the IN
            // list. An empty kizes list yields "in ()" and fails on the server.
            var gtins = kizes.Select(s => SqlQuote(this.GetKIZKeyFieldValue(s))).ToList();

            // For example, lots 10 and 11 give "and LOT.ID_LOT in (10,11)". An empty list leaves
            // the second placeholder empty.
            var zz = onlyThisLots.Any() ? string.Format("and LOT.ID_LOT in ({0})", string.Join(",", onlyThisLots)) : string.Empty;

            var query = string.Format(
                getLotsForKizesQuery,
                string.Join(",", gtins), zz);

            String connectionString = this.connectionString;

            List<Tuple<Guid, Guid, string>> result;
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // Dapper splits the three columns into KIZ id, lot global id and code, and builds
                // one tuple per row with Tuple.Create.
                var final = connection.Query<Guid, Guid, string, Tuple<Guid, Guid, string>>(query, Tuple.Create, null, null, true, "*").ToList();

                result = final;
            }
            return result;
        }

        /// <summary>
        /// Wraps the value in single quotes and doubles any embedded quote; for example, ab'c
        /// becomes 'ab''c'. Null becomes '' because it is treated as an empty string.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Items that report an SSCC are keyed by GTIN_SGTIN_SSCC, and all others by GTIN_SGTIN.
        /// The same function feeds both the SQL IN list and the in-memory join, so the two sides
        /// use one key.
        /// </summary>
        private string GetKIZKeyFieldValue(KizItem s)
        {
            if (!String.IsNullOrWhiteSpace(s.SSCC))
            {
                return s.GTIN_SGTIN_SSCC;
            }
            return s.GTIN_SGTIN;
        }

        /// <summary>
        /// Возвращает список кизов и родительских лотов для каждого лота из входящего списка лотов.
        /// Используется в операции смены типа складск. товара.
        /// </summary>
        /// <param name="kizList">Список кизов</param>
        /// <param name="lotIdList">Список id_lot</param>
        /// <returns></returns>
        public List<KizInfoListRow> GetKizLotInfoList(List<KizContainer> kizList, List<long> lotIdList)
        {
            try
            {
                Init();

                // An empty lot list faults with its message. Being inside the try, the fault is
                // caught and rewrapped, and the text is kept.
                if (!lotIdList.Any())
                {
                    throw new FaultException<GeneralFault>(new GeneralFault(),
                        "Отсутствует входной набор ID_LOT");
                }

                // Uses GTIN_SGTIN directly, without the SSCC handling of GetKIZKeyFieldValue.
                var gtins = kizList.Select(s => SqlQuote(s.GTIN_SGTIN)).ToList();
                var whereSql = string.Format("and LOT.ID_LOT in ({0})", string.Join(",", lotIdList));
                // Replacing LOT.ID_LOT_GLOBAL with LOT.ID_LOT makes the second column the numeric
                // lot id, which is read as long into ID_LOT.
                var query = string.Format(getLotsForKizesQuery.Replace("LOT.ID_LOT_GLOBAL", "LOT.ID_LOT"), string.Join(",", gtins), whereSql);

                List<KizInfoListRow> result;
                using (var connection = new SqlConnection(this.connectionString))
                {
                    connection.Open();
                    result = connection.Query<Guid, long, string, KizInfoListRow>(query, (kizGuid, lotId, gtinSgtin) =>
                    new KizInfoListRow()
                    {
                        GTIN_SGTIN = gtinSgtin,
                        ID_KIZ_GLOBAL = kizGuid,
                        ID_LOT = lotId
                    }, null, null, true,
                        "*").ToList();
                }
                return result;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        private List<KizInfoListRow> InternalGetKizLotInfoListOfBoxes(Guid documentIdGlobal)
        {
            List<KizInfoListRow> result;
            using (var connection = new SqlConnection(this.connectionString))
            {
                connection.Open();
                // Lists SSCC KIZes linked to lots of the given document whose scaling ratio
                // numerator is above 1. The document id is inserted as a quoted literal through
                // Utils.SqlString and compared with LOT.ID_DOCUMENT.
                result = connection.Query<Guid, Guid, string, KizInfoListRow>(string.Format(@"
SELECT K.ID_KIZ_GLOBAL, LOT.ID_LOT_GLOBAL, K.GTIN_SGTIN COLLATE Cyrillic_General_CS_AS
FROM KIZ K(NOLOCK)
    inner JOIN KIZ_2_DOCUMENT_ITEM KDI(NOLOCK) ON KDI.ID_KIZ_GLOBAL =  K.ID_KIZ_GLOBAL
    inner join LOT(NOLOCK) on LOT.ID_DOCUMENT_ITEM_ADD =  KDI.ID_DOCUMENT_ITEM_ADD
    inner join (Select '{0}' as IdDocumentGlobal) as DocInfo on DocInfo.IdDocumentGlobal = LOT.ID_DOCUMENT
    inner join SCALING_RATIO SR (NOLOCK) ON SR.ID_SCALING_RATIO = LOT.ID_SCALING_RATIO
WHERE K.IS_SSCC = 1
AND SR.NUMERATOR > 1",
                    Utils.SqlString(documentIdGlobal.ToString())), (kizGuid, lotId, gtinSgtin) =>
                    new KizInfoListRow()
                    {
                        GTIN_SGTIN = gtinSgtin,
                        ID_KIZ_GLOBAL = kizGuid,
                        ID_LOT_GLOBAL = lotId
                    }, null, null, true,
                    "*").ToList();
            }
            return result;
        }

        public List<KizInfoListRow> GetKizInfoList(List<Guid> kizGuids, long? timeStamp)
        {
            try
            {
                this.Init();
                XmlDocument xmlDocument = new XmlDocument();

                // A null kizGuids sends XMLPARAM as null. An empty list still sends an XML root
                // element with no children.
                if (kizGuids != null)
                {
                    XmlNode xmlNode = xmlDocument.AddNode("XML");
                    foreach (Guid guid in kizGuids)
                    {
                        xmlNode.AddNode("ID_KIZ_GLOBAL", guid);
                    }
                }

                using (var connection = new SqlConnection(this.connectionString))
                {
                    connection.Open();
                    // Dapper binds the anonymous object's properties to @XMLPARAM and @Timestamp.
                    // It maps result columns onto KizInfoListRow properties by name.
                    var query = connection.Query<KizInfoListRow>(
                        "dbo.EXTERNAL_STORE_GetKizListByTimeStamp", new
                        {
                            XMLPARAM = kizGuids == null ? null : xmlDocument.InnerXml,
                            Timestamp = timeStamp
                        }, null, true,
                        null, CommandType.StoredProcedure).ToList();



                    return query;

                }
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        public List<KizInfoListRow> GetChildKizInfoList(List<Guid> parentSsccKizGuidList, long offset)
        {
            try
            {
                // Each parent SSCC id becomes an ID_PARENT_KIZ_GLOBAL element. offset is passed
                // unchanged as @OFFSET.
                XmlDocument xmlDocument = new XmlDocument();

                XmlNode xmlNode = xmlDocument.AddNode("XML");
                foreach (Guid guid in parentSsccKizGuidList)
                {
                    xmlNode.AddNode("ID_PARENT_KIZ_GLOBAL", guid);
                }

                return CustomDataService.ExecStoredProc(
                        "EXTERNAL_STORE_GetKizListByParents",
                            CustomDataService.CreateSqlParameter(
                                "@XMLPARAM",
                                    SqlDbType.NText,
                                    xmlDocument.InnerXml
                                ),
                            CustomDataService.CreateSqlParameter(
                                "@OFFSET",
                                    SqlDbType.BigInt,
                                    offset
                                )
                        ).AsCustomDataServiceReader<GenericCollectionDataLoader<KizInfoListRow>>().Collection;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        public List<KizInfoListRow> GetKizesOfDocumentItem(Guid documentItemIdGlobal, long lotId, long offset)
        {
            try
            {
                // Rows are mapped by ItemKizesLoader, filtered by the document item GUID and lot
                // id, with offset passed as @OFFSET.
                return CustomDataService.ExecStoredProc(
                            "EXTERNAL_STORE_GetKizesOfDocumentItem",
                                CustomDataService.CreateSqlParameter(
                                    "@ID_DOCUMENT_ITEM_GLOBAL",
                                        SqlDbType.UniqueIdentifier,
                                        documentItemIdGlobal
                                ),
                                CustomDataService.CreateSqlParameter(
                                           "@ID_LOT",
                                               SqlDbType.BigInt,
                                               lotId
                                               ),
                                CustomDataService.CreateSqlParameter(
                                           "@OFFSET",
                                        SqlDbType.BigInt,
                                               offset
                                               )
                            ).AsCustomDataServiceReader<ItemKizesLoader>().Collection;
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        #region Synch

        public List<KizInfoListRowEx> GetKizInfoListBySync(long timeStamp, out long timeStampOut)
        {
            // timeStampOut starts as the input value. If TS_OUT comes back null, the caller gets
            // its own timestamp back.
            timeStampOut = timeStamp;

            try
            {
                this.Init();
                using (SqlConnection connection = new SqlConnection(this.connectionString))
                {
                    connection.Open();

                    var dp = new DynamicParameters();
                    dp.Add("TIME_STAMP", timeStamp, DbType.Int64);
                    // TS_OUT is an Int64 output parameter. The procedure writes the timestamp the
                    // caller should send next time.
                    dp.Add("TS_OUT", dbType: DbType.Int64, direction: ParameterDirection.Output);

                    var result =
                        connection.Query<KizInfoListRowEx>("dbo.EXTERNAL_STORE_GetKizListBySync", dp, null, true, null,
                            CommandType.StoredProcedure).ToList();

                    // Read only after the buffered Query and ToList have consumed the whole
                    // result. Only then are Dapper's output parameters populated.
                    var output = dp.Get<long?>("TS_OUT");
                    if (output.HasValue)
                    {
                        timeStampOut = output.Value;
                    }

                    return result;
                }
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        public long GetKiz2DocumentItemTimeStamp()
        {
            try
            {
                this.Init();
                using (SqlConnection connection = new SqlConnection(this.connectionString))
                {
                    connection.Open();
                    // Runs the timestamp procedure as a stored procedure and returns its single
                    // scalar converted to long.
                    var result =
                        connection.ExecuteScalar<long>("dbo.EXTERNAL_STORE_GetKiz2DocumentItemTimeStamp", null, null,
                            null, CommandType.StoredProcedure);

                    return result;
                }
            }
            catch (Exception e)
            {
                throw new FaultException<GeneralFault>(new GeneralFault(), e.Message);
            }
        }

        #endregion

        #endregion
    }
}
