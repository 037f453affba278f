/*
 * Deletes a document from the electronic document exchange system and records the outcome locally.
 * The document selection policy loads the source document, and the provider policy picks the
 * exchange provider from a contractor and the document date. The entity data manager holds the
 * local record that links the document to its external ID, and that record is saved whether
 * deletion succeeds or throws.
 */
namespace ralraRex.EDM.Core
	{

	using System;

	using ralraRex.EDM.Common.Models;
	using ralraRex.EDM.Core.Interfaces;
	using ralraRex.EDM.Data.Interfaces;

	using NLog;

	/// <summary>
	///     Удаленное хранилище документов ПЭД
	/// </summary>
	public class EdmDeleter : IEdmDeleter
		{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		private readonly IDocumentEntityDataManager documentEntityDataManager;
		private readonly IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy;
		private readonly IEdmProviderSelectionPolicy edmProviderSelectionPolicy;

		/// <summary>
		///     Удаленное хранилище документов ПЭД
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		public EdmDeleter(
			IDocumentEntityDataManager documentEntityDataManager, IEdmProviderSelectionPolicy edmProviderSelectionPolicy,
			IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy
			)
			{
			if (documentEntityDataManager == null)
				{
				throw new ArgumentNullException("documentEntityDataManager");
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
			this.edmProviderSelectionPolicy = edmProviderSelectionPolicy;
			this.edmDocumentSelectionPolicy = edmDocumentSelectionPolicy;
			}

		/// <summary>
		///     Удаляет документ из хранилища ПЭД
		/// </summary>
		/// <param name="documentId">Id документа</param>
		/// <param name="documentType">Тип документа</param>
		public void Delete(Guid documentId, DocumentType documentType) {
			var document = edmDocumentSelectionPolicy.GetEdmDocument(documentId, documentType);
			// Sales invoices go through the sender's provider; every other type goes through the
			// recipient's.
			var edmProvider = edmProviderSelectionPolicy.GetEdmProvider(
				documentType == DocumentType.SalesInvoice ? document.Sender.Id : document.Recipient.Id, document.Date
			);
			var documentEntity = documentEntityDataManager.GetByDocumentId(documentId);

			// Without a local record there is no external ID, so nothing is deleted remotely.
			if (documentEntity == null) {
				logger.Debug("DocumentNotFound. The document ID is: " + documentId);
				return;
			}

			try {
				var externalId = documentEntity.ExternalId;

				edmProvider.Delete(externalId);
				// Reads the remote entity again after deletion and applies it to the local record
				// with Update.
				documentEntity.Update(edmProvider.GetDocumentEntityById(externalId, documentType));
			} catch (Exception e) {
				logger.Error(e);
				// The message is kept on the record and the exception rethrown, and the finally
				// block still saves the record, so a failed deletion is stored with its error.
				documentEntity.Error = e.Message;
				throw;
			} finally {
				documentEntityDataManager.AddOrUpdate(documentEntity);
			}
		}
	}
}
