/*
 * Signs a document in the electronic document exchange system and keeps its local record current.
 * Sign loads the source document, picks a provider, makes sure a local record exists and finds the
 * document's external ID. It then checks the remote status against a fixed list and a check
 * supplied by the caller, signs, and reloads the state. Every read and write of the local record
 * store happens under one lock. The record is saved in a finally block, so the outcome and any
 * error are stored whether signing succeeds, is refused or throws.
 */
namespace ralraRex.EDM.Core
	{

	using System;
	using System.Collections.Generic;
	using System.Linq;

	using ralraRex.EDM.Common.Interfaces;
	using ralraRex.EDM.Common.Models;
	using ralraRex.EDM.Core.Exceptions;
	using ralraRex.EDM.Core.Interfaces;
	using ralraRex.EDM.Data.Interfaces;
	using ralraRex.MetaData.Client;

	using NLog;

	/// <summary>
	///     Подписание документов ПЭД
	/// </summary>
	public class EdmSigner : IEdmSigner
		{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		private readonly IContractorDataManager contractorDataManager;
		private readonly IDocumentEntityDataManager documentEntityDataManager;
		private readonly IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy;
		private readonly IEdmProviderSelectionPolicy edmProviderSelectionPolicy;
		/// <summary>
		/// Instance-level lock: it serialises record access only between calls on the same
		/// EdmSigner object.
		/// </summary>
		private readonly object @lock = new object();
		/// <summary>
		/// Only a remote status equal to one of these strings exactly allows signing; any other
		/// status throws NotSupportedStatusException.
		/// </summary>
		private readonly List<string> statusesForSignature = new List<string> {
			"В обработке", "Документ редактируется", "Ожидается подпись отправителя", "Подпись отправителя проверена и валидна"
		};

		/// <summary>
		///     Подписание документов ПЭД
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		public EdmSigner(
			IContractorDataManager contractorDataManager, IDocumentEntityDataManager documentEntityDataManager,
			IEdmProviderSelectionPolicy edmProviderSelectionPolicy, IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy
			)
			{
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

			this.documentEntityDataManager = documentEntityDataManager;
			this.contractorDataManager = contractorDataManager;
			this.edmProviderSelectionPolicy = edmProviderSelectionPolicy;
			this.edmDocumentSelectionPolicy = edmDocumentSelectionPolicy;
			}

		/// <summary>
		///     Подписывает документ
		/// </summary>
		/// <param name="documentId">Id документа</param>
		/// <param name="documentType">Тип документа</param>
		/// <param name="validateFunc">Функция проверки подписи</param>
		/// <returns>
		///     <see langword="true"/> если подпись удачна, иначе, <see langword="false"/>
		/// </returns>
		public bool Sign(Guid documentId, DocumentType documentType, Func<DocumentEntity, bool> validateFunc) {
			var document = edmDocumentSelectionPolicy.GetEdmDocument(documentId, documentType);
			var documentDate = document is IIncomingInvoice ? ((IIncomingInvoice)document).DocumentDate : document.Date;
			var isSales = documentType == DocumentType.IncomingInvoice || documentType == DocumentType.SalesInvoice;

			if (isSales) {
				// The returned provider is not used; only the call itself, and anything it throws
				// for the recipient, has effect.
				edmProviderSelectionPolicy.GetEdmProvider(document.Recipient.Id, documentDate);
			}

			var edmProvider = edmProviderSelectionPolicy.GetEdmProvider(isSales 
				? document.Sender.Id 
				: document.Recipient.Id, documentDate
			);
			var documentEntity = new DocumentEntity(documentId, documentType);

			// Loads the existing record or saves a new one before any remote call, so the document
			// has a record even when the steps below fail.
			lock (@lock) {
				var de = documentEntityDataManager.GetByDocumentId(documentId);

				if (de != null) {
					documentEntity = de;
				}

				documentEntityDataManager.AddOrUpdate(documentEntity);
			}

			try {
				var externalId = documentEntity.ExternalId;

				if (externalId == null) {
					// For ordinary documents the external ID is searched by the source document's
					// sender, recipient and number, with its date as both search bounds.
					if (documentType != DocumentType.MovingBetweenUnitsAcceptanceCertificate) {
						var documentEntityInEdm = edmProvider.Find(
							contractorDataManager.GetById(document.Sender.Id), contractorDataManager.GetById(document.Recipient.Id),
							document.Number, document.Date, document.Date, documentType, true
						).FirstOrDefault();

						if (documentEntityInEdm != null) {
							externalId = documentEntityInEdm.ExternalId;
						}
					} else {
						// For certificates the source document is the linked movement, so this
						// reads the movement's record, fetches the movement from the provider and
						// searches for a certificate with the movement's number and date.
						DocumentEntity de;

						lock (@lock) {
							de = documentEntityDataManager.GetByDocumentId(document.Id);
						}

						if (de == null || string.IsNullOrWhiteSpace(de.ExternalId)) {
							throw new DocumentNotFoundException(
								string.Format("Не найдены данные из системы электронного документооборота по документу '{0}'", document.Id)
							);
						}

						var entity = edmProvider.GetDocumentEntityById(de.ExternalId, documentType);
						var documentEntityInEdm = edmProvider.Find(
							contractorDataManager.GetById(document.Sender.Id), contractorDataManager.GetById(document.Recipient.Id),
							entity.Number, entity.Date, entity.Date, documentType, true
						).FirstOrDefault();

						if (documentEntityInEdm != null) {
							externalId = documentEntityInEdm.ExternalId;
						}
					}
				}

				if (externalId == null) {
					throw new DocumentNotFoundException(
						string.Format("Не найден документ '{0}' в системе электронного документооборота", documentId)
					);
				}

				var currentDocumentEntity = edmProvider.GetDocumentEntityById(externalId, documentType);

				if (currentDocumentEntity == null) {
					throw new DocumentNotFoundException(
						string.Format("Не найден документ '{0}' в системе электронного документооборота", documentId)
					);
				}

				documentEntity.Update(currentDocumentEntity);

				// This check runs after Update has been applied with the entity just read from the
				// provider.
				if (!statusesForSignature.Contains(documentEntity.Status)) {
					throw new NotSupportedStatusException(string.Format("Подписание документа со статусом '{0}' недоступно", documentEntity.Status));
				}

				// A false result from the caller's check ends without signing, and the finally
				// block still saves the refreshed record.
				if (!validateFunc(documentEntity)) {
					return false;
				}

				edmProvider.Sign(externalId);
				// Reloads the state after signing and passes the current user's ID to Update.
				documentEntity.Update(edmProvider.GetDocumentEntityById(externalId, documentType), SecurityContextEx.USER_GUID);

				return true;
			} catch (Exception e) {
				logger.Error(e);
				// Keeps the message on the record before rethrowing, so the save in finally stores
				// the error.
				documentEntity.Error = e.Message;
				throw;
			} finally {
				lock (@lock) {
					documentEntityDataManager.AddOrUpdate(documentEntity);
				}
			}
		}
	}
}
