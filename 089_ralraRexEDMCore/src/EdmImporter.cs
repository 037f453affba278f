/*
 * Keeps locally stored exchange records in step with the electronic document exchange system and
 * handles incoming exchange files. ImportDocuments walks recent documents of the requested types
 * and, through ImportDocument, copies a changed status, comment or signer from the provider into
 * the local record. GetUrl finds a document in the provider by sender, recipient, number and date
 * and returns its link. GetIncomingInvoice maps an exchange-format file to an incoming invoice,
 * and ImportIncomingInvoice downloads attachments into a folder. Providers are chosen per
 * contractor through the selection policy.
 */
namespace ralraRex.EDM.Core
	{

	using System;
	using System.IO;
	using System.Linq;

	using ralraRex.EDM.Common.Infrastructure;
	using ralraRex.EDM.Common.Interfaces;
	using ralraRex.EDM.Common.Models;
	using ralraRex.EDM.Core.Exceptions;
	using ralraRex.EDM.Core.Infrastucture;
	using ralraRex.EDM.Core.Interfaces;
	using ralraRex.EDM.Data.Exceptions;
	using ralraRex.EDM.Data.Interfaces;

	using AutoMapper;

	using NLog;
	using Invoice = Data.Models.Schemes.Invoice;
	using PackingList = Data.Models.Schemes.PackingList;
	using ProtocolOfNegotiations = Data.Models.Schemes.NegotiationProtocol;
	using CertificateRegistry = Data.Models.Schemes.CertificateRegistry;
	using CorrectionInvoice = Data.Models.Schemes.CorrectionInvoice;
	using TransferDocument = Data.Models.Schemes.UPD;

	/// <summary>
	///     Импорт документов ПЭД
	/// </summary>
	public class EdmImporter : IEdmImporter
		{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Injected collaborators; the constructor rejects null for each of the six.
		/// </summary>
		private readonly IContractorDataManager contractorDataManager;
		private readonly IDocumentEntityDataManager documentEntityDataManager;
		private readonly IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy;
		private readonly IEdmProviderSelectionPolicy edmProviderSelectionPolicy;
		private readonly IMapper mapper;
		private readonly SettingsManager settingsManager;

		/// <summary>
		///     Импорт документов ПЭД
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		public EdmImporter(
			SettingsManager settingsManager, IDocumentEntityDataManager documentEntityDataManager,
			IContractorDataManager contractorDataManager, IEdmProviderSelectionPolicy edmProviderSelectionPolicy,
			IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy, IMapper mapper
			)
			{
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

			if (edmProviderSelectionPolicy == null)
				{
				throw new ArgumentNullException("edmProviderSelectionPolicy");
				}

			if (edmDocumentSelectionPolicy == null)
				{
				throw new ArgumentNullException("edmDocumentSelectionPolicy");
				}

			if (mapper == null)
				{
				throw new ArgumentNullException("mapper");
				}

			this.settingsManager = settingsManager;
			this.documentEntityDataManager = documentEntityDataManager;
			this.contractorDataManager = contractorDataManager;
			this.edmProviderSelectionPolicy = edmProviderSelectionPolicy;
			this.edmDocumentSelectionPolicy = edmDocumentSelectionPolicy;
			this.mapper = mapper;
			}

		/// <summary>
		/// Refreshes one local record from the provider. It returns without change when there is no
		/// local record, when no operator is found for the contractor at the record's date, or when
		/// status, comment and signer already match. Only a real change is written back and logged.
		/// </summary>
		private void ImportDocument(Guid documentId, Guid contractorId) {
			var documentEntity = documentEntityDataManager.GetByDocumentId(documentId);

			if (documentEntity == null) {
				logger.Debug("DocumentNotFound. The document ID is: " + documentId);
				return;
			}
			IEdmProvider edmProvider;
			try
			{
			  edmProvider = edmProviderSelectionPolicy.GetEdmProvider(contractorId, documentEntity.Date);
			}
			catch (OperatorNotFoundException ex)
			{
			  // Only OperatorNotFoundException is handled here: it ends this document at Debug
			  // level, while any other failure propagates to ImportDocuments.
			  logger.Debug("OperatorNotFound. " + ex.Message);
			  return;
			}

			var edmDocumentEntity = edmProvider.GetDocumentEntityById(documentEntity.ExternalId, documentEntity.DocumentType);

			// Only these three fields decide whether an update happens; a change in any other
			// field alone is not written.
			if (edmDocumentEntity.Status == documentEntity.Status && edmDocumentEntity.Comment == documentEntity.Comment &&
				edmDocumentEntity.Signer == documentEntity.Signer) {
				return;
			}

			logger.Info("Document '{0}' will be changed to '{1}'. The document ID is: {2}", documentEntity, edmDocumentEntity, documentId);

			documentEntity.Update(edmDocumentEntity);

			documentEntityDataManager.AddOrUpdate(documentEntity);

			logger.Info("Document has been updated successfully. The document ID is: {0}", documentId);
		}

		#region IEdmImporter Members

		/// <summary>
		///     Возвращает URL, который указывает на документ в интерфейсе системы электронного документооборота
		/// </summary>
		/// <param name="documentId">Id документа</param>
		/// <param name="documentType">Тип документа</param>
		/// <returns>URL</returns>
		public string GetUrl(Guid documentId, DocumentType documentType) {
			var document = edmDocumentSelectionPolicy.GetEdmDocument(documentId, documentType);
			// For incoming invoices the provider is chosen by DocumentDate; all other documents
			// use Date.
			var documentDate = document is IIncomingInvoice ? ((IIncomingInvoice)document).DocumentDate : document.Date;

			if (string.IsNullOrWhiteSpace(document.Number)) {
				throw new InvalidOperationException(string.Format("Не задан номер накладной поставщика для документа '{0}'", documentId));
			}

			// Date must be set because it is the search date passed to Find below.
			if (document.Date == DateTime.MinValue) {
				throw new InvalidOperationException(string.Format("Не задана дата накладной поставщика для документа '{0}'", documentId));
			}

			// Movements between units and returns to supplier are looked up through the
			// recipient's provider, every other type through the sender's.
			var edmProvider = documentType == DocumentType.MovingBetweenUnits || documentType == DocumentType.ReturnToSupplier
				? edmProviderSelectionPolicy.GetEdmProvider(document.Recipient.Id, documentDate)
				: edmProviderSelectionPolicy.GetEdmProvider(document.Sender.Id, documentDate);
			// Date is passed as both bounds of the search, and when several documents match, the
			// first one is taken.
			var documentEntity = edmProvider.Find(
				contractorDataManager.GetById(document.Sender.Id), contractorDataManager.GetById(document.Recipient.Id), document.Number,
				document.Date, document.Date, documentType, true
			).FirstOrDefault();

			if (documentEntity == null) {
				throw new DocumentNotFoundException(
					string.Format("Не найден документ №{0} от {1} в системе электронного документооборота", document.Number, document.Date)
				);
			}

			return edmProvider.GetUrlById(documentEntity.ExternalId);
		}

		/// <summary>
		///     Импортирует документы из системы электронного документооборота
		/// </summary>
		/// <param name="documentTypes">Типы документов</param>
		public void ImportDocuments(params DocumentType[] documentTypes) {
			// The window ends at the current local time; with NumberOfDaysToSync = 7 it starts
			// exactly seven days earlier, at the same time of day.
			var numberOfDaysToSync = settingsManager.StartupSettings.NumberOfDaysToSync;
			var toDate = DateTime.Now;
			var fromDate = toDate.AddDays(-numberOfDaysToSync);

			// Each type has its own try block, so a failure while listing one type, including the
			// null list for Unknown, is logged and the next type still runs.
			foreach (var documentType in documentTypes) {
				try {
					logger.Debug("The document type is: " + documentType);

					var documents = edmDocumentSelectionPolicy.GetEdmDocuments(fromDate, toDate, documentType);

					foreach (var document in documents) {
						// Per-document try: a failing document is logged with its ID and the loop
						// goes on.
						try {
							logger.Debug("The document ID is: " + document.Id);
							// Incoming and sales invoices sync through the sender's provider, all
							// other types through the recipient's.
							ImportDocument(document.Id,
								documentType == DocumentType.IncomingInvoice || documentType == DocumentType.SalesInvoice
									? document.Sender.Id
									: document.Recipient.Id
							);
						} catch (Exception e) {
							logger.Error(e, "The document ID is: " + document.Id);
						}
					}

					logger.Debug("Document type was successfully imported.");
				} catch (Exception e) {
					logger.Error(e, "The document type is: " + documentType);
				}
			}
		}

		/// <summary>
		///     Получает входящую счет-фактуру из файла в обменном формате
		/// </summary>
		/// <param name="filePath">Путь к файлу</param>
		/// <returns>Входящая счет-фактура</returns>
		public IncomingInvoice GetIncomingInvoice(string filePath) {
			// The file name prefix picks the XML schema to deserialize; any prefix not listed
			// falls through to the transfer document schema.
			var prefix = filePath.GetPrefix();

			object file;
			switch (prefix) {
				case "ON_SCHFDOPPR":
					file = filePath.Deserialize<Invoice.Файл>();
					break;
				case "DP_TOVTORGPR":
					file = filePath.Deserialize<PackingList.Файл>();
					break;
				case "ON_PROTCEN":
					file = filePath.Deserialize<ProtocolOfNegotiations.Файл>();
					break;
				case "SE_RSERT":
					file = filePath.Deserialize<CertificateRegistry.Файл>();
					break;
				case "ON_KORSCHFDOPPR":
					file = filePath.Deserialize<CorrectionInvoice.Файл>();
					break;
				default:
					file = filePath.Deserialize<TransferDocument.Файл>();
					break;
			}

			// The file is passed as object, so AutoMapper picks the map from its runtime schema
			// type, and a map from that Файл type to IncomingInvoice must be configured.
			return mapper.Map<IncomingInvoice>(file);
		}

		/// <summary>
		///     Скачивает вложения с шлюза
		/// </summary>
		/// <param name="filePath">Путь к папке</param>
		/// <param name="contractorId">Id подразделения</param>
		/// <param name="fromDate">Дата получения с</param>
		/// <param name="toDate">Дата получения по</param>
		/// <param name="prefixes">Список префиксов по которым отбираем вложения</param>
		public void ImportIncomingInvoice(string filePath, Guid contractorId, DateTime fromDate, DateTime toDate, params string[] prefixes) {
			// No date is passed, so the provider is chosen by contractor alone.
			var edmProvider = edmProviderSelectionPolicy.GetEdmProvider(contractorId, null);

			var attachments = edmProvider.GetAttachments(
				contractorDataManager.GetById(contractorId),
				fromDate, toDate,
				prefixes
			);

			foreach (var attachment in attachments) {
				// Path.Combine returns the file name itself when it is rooted, so absolute names
				// are also caught by the check below.
				var attachmentPath = Path.Combine(filePath, attachment.FileName);

				if (!IsInsideFolder(filePath, attachmentPath)) {
					logger.Warn("Attachment '{0}' resolves outside the folder '{1}' and was skipped.", attachment.FileName, filePath);
					continue;
				}

				// WriteAllBytes overwrites an existing file with the same name.
				File.WriteAllBytes(attachmentPath, attachment.Data);
			}
		}

		/// <summary>
		/// Resolves both paths to full form and compares them as strings, ignoring case; an empty
		/// folder means the current directory. A trailing separator is added to the base so that,
		/// for folder C:\in, a target C:\inbox\a.xml is rejected while C:\in\a.xml passes.
		/// </summary>
		private static bool IsInsideFolder(string folderPath, string targetPath) {
			var basePath = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);

			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString())) {
				basePath += Path.DirectorySeparatorChar;
			}

			return Path.GetFullPath(targetPath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		#endregion
	}
}
