/*
 * Exports documents and reports to electronic document exchange. ExportDocument loads the
 * batch-printing reports set up for a document type. ExportDocumentWithReports resolves the
 * document through the document selection policy, checks both stores and registers a
 * DocumentEntity. The private Export then renders each report to a file and posts the files
 * through the provider that the provider selection policy picks. Each instance keeps two caches:
 * batch printings per document type and loaded external reports per DllName. One lock guards both
 * caches, report execution and every entity save. Once an export passes its first checks, the
 * entity is saved again whether the export succeeds or fails, carrying the error message on
 * failure.
 */
namespace ralraRex.EDM.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using ralraRex.EDM.Common.Interfaces;
    using ralraRex.EDM.Common.Models;
    using ralraRex.EDM.Core.Exceptions;
    using ralraRex.EDM.Core.Infrastucture;
    using ralraRex.EDM.Core.Interfaces;
    using ralraRex.EDM.Data.Interfaces;
    using ralraRex.EDM.Data.Models.Converters;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.ExternReport;
    using ralraRex.MetaData.Server;

    using Newtonsoft.Json;

    using NLog;

    using Logger = NLog.Logger;

    /// <summary>
    /// Экспортёр в ЭДО.
    /// </summary>
    public class EdmExporter : IEdmExporter
    {
        #region Static Fields

        /// <summary>
        /// Shared by all instances; it receives the exceptions caught in Export and in
        /// GetFnsParticipantId.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Fields

        private readonly IBatchPrintingDataManager batchPrintingDataManager;

        private readonly IConnectionStringProvider connectionStringProvider;

        private readonly IContractorDataManager contractorDataManager;

        /// <summary>
        /// Cache of external reports keyed by DllName, filled by GetReports, so each DLL is loaded
        /// once for the life of this exporter.
        /// </summary>
        private readonly Dictionary<string, IExternalReport> dllNameToReportEntity = new Dictionary<string, IExternalReport>();

        private readonly IDocumentEntityDataManager documentEntityDataManager;

        /// <summary>
        /// Cache of batch-printing settings per document type. The first request for a type queries
        /// the data manager and later requests reuse that list, so later changes in storage are not
        /// seen by this instance.
        /// </summary>
        private readonly Dictionary<DocumentType, List<BatchPrinting>> documentTypeToBatchPrinting =
            new Dictionary<DocumentType, List<BatchPrinting>>();

        private readonly IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy;

        private readonly IEdmProviderSelectionPolicy edmProviderSelectionPolicy;

        /// <summary>
        /// One lock covers both caches, the execution of external reports and each save through the
        /// document entity data manager. Concurrent exports on one instance therefore run these
        /// steps one at a time.
        /// </summary>
        private readonly object @lock = new object();

        private readonly SettingsManager settingsManager;

        private readonly IStoreDataManager storeDataManager;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EdmExporter"/> class.
        /// </summary>
        /// <param name="settingsManager">Provides settings.</param>
        /// <param name="documentEntityDataManager">Менеджер доступа к данными о документах ЭДО.</param>
        /// <param name="contractorDataManager">Менеджер доступа к данным о контрагентах.</param>
        /// <param name="storeDataManager">Менеджер доступа к данным складов.</param>
        /// <param name="batchPrintingDataManager">Менеджер доступа к данным о пакетной печати.</param>
        /// <param name="edmProviderSelectionPolicy">Cтратегия для выбора соответствующего <see cref="IEdmProvider"/>'а для контрагента.</param>
        /// <param name="edmDocumentSelectionPolicy">Преобразователь идентификатора вне системы из МХ в ЭДО.</param>
        /// <param name="connectionStringProvider">Строка подключения.</param>
        public EdmExporter(SettingsManager settingsManager,
                           IDocumentEntityDataManager documentEntityDataManager,
                           IContractorDataManager contractorDataManager,
                           IStoreDataManager storeDataManager,
                           IBatchPrintingDataManager batchPrintingDataManager,
                           IEdmProviderSelectionPolicy edmProviderSelectionPolicy,
                           IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy,
                           IConnectionStringProvider connectionStringProvider = null)
        {
            // Every dependency except the connection string provider is required, so a null one
            // fails here rather than on first use.
            if (settingsManager == null)
            {
                throw new ArgumentNullException("settingsManager");
            }

            if (documentEntityDataManager == null)
            {
                throw new ArgumentNullException("documentEntityDataManager");
            }

            if (contractorDataManager == null)
            {
                throw new ArgumentNullException("contractorDataManager");
            }

            if (storeDataManager == null)
            {
                throw new ArgumentNullException("storeDataManager");
            }

            if (batchPrintingDataManager == null)
            {
                throw new ArgumentNullException("batchPrintingDataManager");
            }

            if (edmProviderSelectionPolicy == null)
            {
                throw new ArgumentNullException("edmProviderSelectionPolicy");
            }

            if (edmDocumentSelectionPolicy == null)
            {
                throw new ArgumentNullException("edmDocumentSelectionPolicy");
            }

            this.settingsManager = settingsManager;
            this.documentEntityDataManager = documentEntityDataManager;
            this.contractorDataManager = contractorDataManager;
            this.storeDataManager = storeDataManager;
            this.batchPrintingDataManager = batchPrintingDataManager;
            this.edmProviderSelectionPolicy = edmProviderSelectionPolicy;
            this.edmDocumentSelectionPolicy = edmDocumentSelectionPolicy;
            // With no provider passed, ConnectionStringProvider.Current as it is at construction
            // time is kept. Its ConnectionString is read each time an external report executes.
            this.connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Отправляет счет-фактур в ЭДО.
        /// </summary>
        /// <param name="documentId">Идентификатор документа во внешней системе.</param>
        /// <param name="documentType">Тип документа.</param>
        public void ExportDocument(Guid documentId, DocumentType documentType)
        {
            // ToList runs the lazy GetReports at once, so batch lookups and report loading happen,
            // and can fail, before the document is resolved or any entity is saved.
            var reports = this.GetReports(documentType).ToList();
            this.ExportDocumentWithReports(documentId, documentType, reports);
        }

        /// <summary>
        /// Отправляет счет-фактур в ЭДО.
        /// </summary>
        /// <typeparam name="T">Тип отчета.</typeparam>
        /// <param name="documentId">Идентификатор документа во внешней системе.</param>
        /// <param name="documentType">Тип документа.</param>
        /// <param name="reports">Коллекция отчетов.</param>
        public void ExportDocumentWithReports<T>(
            Guid documentId, DocumentType documentType, IEnumerable<Report<T>> reports)
            where T : class
        {
            // The selection policy turns the outside id and type into the document to send,
            // supplying the sender, recipient, stores, date and number used below.
            var edmDocument = this.edmDocumentSelectionPolicy.GetEdmDocument(documentId, documentType);
            // Both stores must be active for electronic exchange. A missing store id is allowed,
            // but an inactive store throws before anything is stored.
            this.CheckStore(edmDocument.SenderStoreId);
            this.CheckStore(edmDocument.RecipientStoreId);

            var documentEntity = new DocumentEntity(documentId, documentType);
            
            // Under the lock, an entity already stored for this document id replaces the new one,
            // so a repeat export keeps its ExternalId, which Export passes to Post. Whichever
            // entity is chosen is saved before the export starts.
            lock (this.@lock)
            {
                var documentEntityByDocumentId = this.documentEntityDataManager.GetByDocumentId(documentId);

                if (documentEntityByDocumentId != null)
                {
                    documentEntity = documentEntityByDocumentId;
                }

                this.documentEntityDataManager.AddOrUpdate(documentEntity);
            }

            // Stays null for documents that are not moves between units, and Export then skips the
            // shipment check.
            bool? goodsSent = null;
            if (edmDocument is IMovingBetweenUnits)
            {
                IMovingBetweenUnits moving = ((IMovingBetweenUnits)edmDocument);
                if(moving != null)
                goodsSent = moving.GoodsSent;
            }

            // Sender and recipient are contractor ids from the document. The date also steers
            // provider selection, and the number goes into the shipment error text and into Post.
            this.Export(
                documentEntity,
                reports,
                edmDocument.Sender.Id,
                edmDocument.Recipient.Id,
                documentType,
                edmDocument.Date,
                goodsSent,
                edmDocument.Number);
        }

        /// <summary>
        /// Экспортирует отчеты в ЭДО.
        /// </summary>
        /// <typeparam name="T">Тип отчета.</typeparam>
        /// <param name="recipientId">Идентификатор контрагента-получателя.</param>
        /// <param name="reports">Отчеты.</param>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="reports" /> is null.
        /// </exception>
        public void ExportReports<T>(Guid recipientId, params Report<T>[] reports)
        {
            if (reports == null)
            {
                throw new ArgumentNullException("reports");
            }

            // The sender is the own contractor returned by the data manager.
            var senderId = this.contractorDataManager.GetOwnContractor();
            // The entity has no document id and the default document type. Export therefore leaves
            // each DataRowItem Guid at its default and passes true as the flag derived from a
            // missing DocumentId.
            var documentEntity = new DocumentEntity(null, default(DocumentType));
            this.Export(documentEntity, reports, senderId, recipientId, default(DocumentType));
        }

        /// <summary>Экспортирует отчет в ЭДО.</summary>
        /// <typeparam name="T">Тип отчета.</typeparam>
        /// <param name="recipientId">Идентификатор контрагента-получателя.</param>
        /// <param name="report">Отчет.</param>
        public void ExportReport<T>(Guid recipientId, Report<T> report)
        {
            // Wraps the single report into a one-element array for ExportReports.
            this.ExportReports(recipientId, report);
        }
        #endregion

        #region Methods

        /// <summary>
        /// A null store id passes. A store whose sending type is None is not part of electronic
        /// exchange, and any other sending type passes.
        /// </summary>
        private void CheckStore(Guid? storeId)
        {
            if (!storeId.HasValue)
            {
                return;
            }

            var sendingType = this.storeDataManager.GetSendingTypeByStoreId(storeId.Value);

            if (sendingType == StoreSendingType.None)
            {
                throw new StoreNotActiveException(
                    string.Format("Склад {0} не является активным складом электронного документооборота", storeId));
            }
        }

        /// <summary>
        /// Lookup failures are logged and turned into null, so a contractor without an FNS
        /// participant id does not stop the export.
        /// </summary>
        private static string GetFnsParticipantId(IEdmProvider edmProvider, Contractor contractor)
        {
            try
            {
                return edmProvider.GetFnsParticipantId(contractor);
            }
            catch (Exception exception)
            {
                logger.Error(exception);
            }

            return null;
        }

        /// <summary>
        /// Both ids come from the same provider that will post the document. The JSON of the pair
        /// is later placed into DataRowItem.Text for reports that produce XML.
        /// </summary>
        private static string GetJsonFnsParticipant(IEdmProvider edmProvider, Contractor sender, Contractor recipient)
        {
            var senderFnsId = GetFnsParticipantId(edmProvider, sender);
            var recipientFnsId = GetFnsParticipantId(edmProvider, recipient);

            var fnsParticipant = new FnsParticipant(senderFnsId, recipientFnsId);

            var json = JsonConvert.SerializeObject(fnsParticipant);

            return json;
        }

        /// <summary>
        /// Экспортирует отчеты в ЭДО.
        /// </summary>
        /// <typeparam name="T">Тип отчета.</typeparam>
        /// <param name="documentEntity">Объект, хранящий информацию об отправке документа в ЭДО.</param>
        /// <param name="senderId">Идентификатор отправителя.</param>
        /// <param name="recipientId">Идентификатор получателя.</param>
        /// <param name="documents">Коллекция отчетов.</param>
        /// <param name="actionDocumentType">Тип документа, который отправляется в ЭДО.</param>
        /// <param name="documentDate">Дата документа</param>
        /// <param name="goodsSent">Товар отгружен</param>
        /// <param name="documentNumber">Номер документа</param>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="documentEntity" /> or <paramref name="documents" /> is null.
        /// </exception>
        private void Export<T>(
            DocumentEntity documentEntity,
            IEnumerable<Report<T>> documents,
            Guid senderId,
            Guid recipientId,
            DocumentType actionDocumentType,
            DateTime? documentDate = null,
            bool? goodsSent = null,
            string documentNumber = null)
        {
            // A moved document whose goods are marked as not sent is rejected before the null
            // checks and outside the try, so the entity is not saved again. The message shows the
            // number and the date as dd.MM.yyyy, or an empty date when none is given.
            if (goodsSent != null && !goodsSent.Value)
            {
                string sDate = string.Empty;
                if (documentDate.HasValue) sDate = documentDate.Value.ToString("dd.MM.yyyy");

                throw new ArgumentException("По документу " + documentNumber + " от " + sDate + " не отгружен товар, документ не может быть отправлен в ЭДО");
            }

            if (documentEntity == null)
            {
                throw new ArgumentNullException("documentEntity");
            }

            if (documents == null)
            {
                throw new ArgumentNullException("documents");
            }

            try
            {
                // Sales invoices, returns to supplier and moves between units first resolve the
                // recipient's provider. The result is not kept, but any exception the policy
                // raises for the recipient ends the export here and is recorded on the entity.
                var isSalesInvoice = documentEntity.DocumentType == DocumentType.SalesInvoice;
                if (isSalesInvoice
                    || documentEntity.DocumentType == DocumentType.ReturnToSupplier
                    || documentEntity.DocumentType == DocumentType.MovingBetweenUnits)
                {
                    this.edmProviderSelectionPolicy.GetEdmProvider(recipientId, documentDate);
                }

                // A sales invoice is posted through the sender's provider, every other type
                // through the recipient's. For a sales invoice the recipient is checked above and
                // the sender picks the provider; for a return to supplier both calls use the
                // recipient.
                var edmProvider = this.edmProviderSelectionPolicy.GetEdmProvider(
                    isSalesInvoice ? senderId : recipientId,
                    documentDate);

                // The contractor records are loaded once and used both for the FNS ids and for
                // Post.
                var sender = this.contractorDataManager.GetById(senderId);
                var recipient = this.contractorDataManager.GetById(recipientId);

                var fnsParticipantInJson = GetJsonFnsParticipant(edmProvider, sender, recipient);
                List<string> attachDocumentFilesPath = new List<string>();

                // Each report adds at most one file path. An XML report whose ToXML returns an
                // empty or blank path adds none.
                foreach (var document in documents)
                {
                    var reportEntity = document.ReportEntity as IExternalReport;

                    if (reportEntity != null)
                    {
                        // External reports run under the shared lock with the current connection
                        // string before any form or XML is built from them.
                        lock (this.@lock)
                        {
                            reportEntity.Execute(this.connectionStringProvider.ConnectionString, string.Empty);
                        }
                    }

                    // The row carries the outside document id. It is left at its default for
                    // ExportReports calls, where the entity has none.
                    var dataRowItem = new DataRowItem();
                    if (documentEntity.DocumentId != null)
                    {
                        dataRowItem.Guid = documentEntity.DocumentId.Value;
                    }

                    var reportToXML = document.ReportEntity as IReportToXML;
                    if (reportToXML != null)
                    {
                        // XML reports receive the FNS participant JSON through Text and write
                        // their file into the temporary folder themselves.
                        dataRowItem.Text = fnsParticipantInJson;
                        string documentPath = reportToXML.ToXML(
                            dataRowItem,
                            this.settingsManager.StartupSettings.TemporaryFolderPath);

                        if (!string.IsNullOrWhiteSpace(documentPath))
                        {
                            attachDocumentFilesPath.Add(documentPath);
                        }
                    }
                    else
                    {
                        // Forms are looked up in this order: the entity itself as IReportForm,
                        // then a form from the default parameters, then a print form. If the
                        // entity implements both of the last two interfaces, the print form wins.
                        var reportForm = document.ReportEntity as IReportForm;

                        if (reportForm == null)
                        {
                            var exFormCreator = document.ReportEntity as IExternalReportWithDefaultParams;
                            if (exFormCreator != null)
                            {
                                reportForm = exFormCreator.GetReportForm(
                                    dataRowItem,
                                    ReportDefaultParams.FromXml(document.DefaultParameters));
                            }

                            var printForm = document.ReportEntity as IDocumentPrintForm;
                            if (printForm != null)
                            {
                                reportForm = printForm.GetReportForm(dataRowItem);
                            }
                        }

                        if (reportForm == null)
                        {
                            // A report that yields neither XML nor a form stops the whole export,
                            // and files already written for earlier reports are not posted.
                            throw new NonExportableReportException(
                                string.Format("Non-exportable report: {0}", document.Name));
                        }

                        // The file is named only after the report and is written to its own
                        // subfolder of the temporary folder, so concurrent exports stay apart.
                        var actionDocumentPath = Path.Combine(
                            this.settingsManager.StartupSettings.TemporaryFolderPath,
                            Guid.NewGuid().ToString("N"),
                            document.NameWithExtension);
                        // The unique subfolder must exist before the form can write into it.
                        Directory.CreateDirectory(Path.GetDirectoryName(actionDocumentPath));

                        // The stored report format is mapped to the export type that the form
                        // takes.
                        var exportType = new ReportFormatConverter().ConvertToExportType(document.ReportFormat);
                        reportForm.Export(exportType, actionDocumentPath);
                        attachDocumentFilesPath.Add(actionDocumentPath);
                    }
                }

                // Nothing is posted when no report produced a file, though the finally block still
                // saves the entity.
                if (attachDocumentFilesPath.Any())
                {
                    // The entity's ExternalId and the flag computed from a missing DocumentId go
                    // to the provider, which returns the external document id.
                    var externalDocumentId = edmProvider.Post(
                        documentEntity.ExternalId,
                        attachDocumentFilesPath,
                        sender,
                        recipient,
                        actionDocumentType,
                        !documentEntity.DocumentId.HasValue,
                        documentNumber);

                    // The entity is refreshed from the provider's record of the posted document,
                    // together with the current user's id.
                    documentEntity.Update(
                        edmProvider.GetDocumentEntityById(externalDocumentId, documentEntity.DocumentType), SecurityContextEx.USER_GUID);
                }
            }
            catch (Exception exception)
            {
                // The error is logged and its message stored on the entity, then rethrown, so the
                // caller still sees the failure.
                logger.Error(exception);
                documentEntity.Error = exception.Message;
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the stored entity reflects the last attempt,
                // including any error.
                lock (@lock)
                {
                    this.documentEntityDataManager.AddOrUpdate(documentEntity);
                }
            }
        }

        /// <summary>
        /// Runs lazily; the caches it fills are plain dictionaries accessed under the lock.
        /// </summary>
        private IEnumerable<Report<IExternalReport>> GetReports(DocumentType documentType)
        {
            // The lock is held only around cache access and loading and is released before each
            // yield return, so the caller's work on a report never holds it.
            List<BatchPrinting> batches;

            lock (this.@lock)
            {
                // The first call for a type stores the list from the data manager, and every later
                // call for that type reuses it.
                if (!this.documentTypeToBatchPrinting.TryGetValue(documentType, out batches))
                {
                    batches = this.batchPrintingDataManager.GetByDocumentType(documentType);
                    this.documentTypeToBatchPrinting.Add(documentType, batches);
                }
            }

            foreach (var batch in batches)
            {
                IExternalReport reportEntity;

                lock (this.@lock)
                {
                    // Batches that share a DllName share one loaded report object for the life of
                    // this exporter.
                    if (!this.dllNameToReportEntity.TryGetValue(batch.DllName, out reportEntity))
                    {
                        reportEntity = new MetaExternReport_BL().Load(batch.DllName);
                        this.dllNameToReportEntity.Add(batch.DllName, reportEntity);
                    }
                }

                // The report name comes from the loaded report; the format and default parameters
                // come from the batch setting.
                yield return new Report<IExternalReport>(
                     reportEntity, reportEntity.ReportName, batch.ReportFormat, batch.DefaultParameters);
            }
        }
        #endregion
    }
}
