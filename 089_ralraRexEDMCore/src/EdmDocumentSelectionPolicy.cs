/*
 * Resolves a document ID or a date range to stored documents by routing each document type to its
 * own data manager. GetEdmDocument and GetEdmDocuments are thin wrappers over the two private
 * switches. The deleter, importer and signer call these wrappers to learn a document's sender,
 * recipient, number and date. Both switches return null for Unknown and throw
 * NotImplementedException for Acknowledgment. They throw ArgumentOutOfRangeException for any value
 * they do not list.
 */
namespace ralraRex.EDM.Core
	{

	using System;
	using System.Collections.Generic;

	using ralraRex.EDM.Common.Interfaces;
	using ralraRex.EDM.Common.Models;
	using ralraRex.EDM.Core.Interfaces;
	using ralraRex.EDM.Data.Interfaces;

	/// <summary>
	///     Репозиторий документов отправленных в систему электронного документооборота
	/// </summary>
	public class EdmDocumentSelectionPolicy : IEdmDocumentSelectionPolicy
		{
		/// <summary>
		/// One data manager per document type; the constructor requires all seven and they are
		/// never replaced.
		/// </summary>
		private readonly IIncomingInvoiceDataManager incomingInvoiceDataManager;
		private readonly IMovingBetweenUnitsAcceptanceCertificateDataManager movingBetweenUnitsAcceptanceCertificateDataManager;
		private readonly IMovingBetweenUnitsDataManager movingBetweenUnitsDataManager;
		private readonly IMovingDataManager movingDataManager;
		private readonly IReturnFromBuyerDataManager returnFromBuyerDataManager;
		private readonly IReturnToSupplierDataManager returnToSupplierDataManager;
		private readonly ISalesInvoiceDataManager salesInvoiceDataManager;

		/// <summary>
		///     Репозиторий документов отправленных в систему электронного документооборота
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		public EdmDocumentSelectionPolicy(
			IIncomingInvoiceDataManager incomingInvoiceDataManager,
			IMovingBetweenUnitsDataManager movingBetweenUnitsDataManager,
			IMovingDataManager movingDataManager,
			IReturnToSupplierDataManager returnToSupplierDataManager,
			ISalesInvoiceDataManager salesInvoiceDataManager,
			IReturnFromBuyerDataManager returnFromBuyerDataManager,
			IMovingBetweenUnitsAcceptanceCertificateDataManager movingBetweenUnitsAcceptanceCertificateDataManager
			)
			{
			// Dependencies are checked in parameter order, so the exception names the first null
			// one.
			if (incomingInvoiceDataManager == null)
				{
				throw new ArgumentNullException("incomingInvoiceDataManager");
				}

			if (movingBetweenUnitsDataManager == null)
				{
				throw new ArgumentNullException("movingBetweenUnitsDataManager");
				}

			if (movingDataManager == null)
				{
				throw new ArgumentNullException("movingDataManager");
				}

			if (returnToSupplierDataManager == null)
				{
				throw new ArgumentNullException("returnToSupplierDataManager");
				}

			if (salesInvoiceDataManager == null)
				{
				throw new ArgumentNullException("salesInvoiceDataManager");
				}

			if (returnFromBuyerDataManager == null)
				{
				throw new ArgumentNullException("returnFromBuyerDataManager");
				}

			if (movingBetweenUnitsAcceptanceCertificateDataManager == null)
				{
				throw new ArgumentNullException("movingBetweenUnitsAcceptanceCertificateDataManager");
				}

			this.incomingInvoiceDataManager = incomingInvoiceDataManager;
			this.movingBetweenUnitsDataManager = movingBetweenUnitsDataManager;
			this.movingDataManager = movingDataManager;
			this.returnToSupplierDataManager = returnToSupplierDataManager;
			this.salesInvoiceDataManager = salesInvoiceDataManager;
			this.returnFromBuyerDataManager = returnFromBuyerDataManager;
			this.movingBetweenUnitsAcceptanceCertificateDataManager = movingBetweenUnitsAcceptanceCertificateDataManager;
			}

		/// <summary>
		/// Maps a single ID to a document through the data manager for its type. Acceptance
		/// certificates are resolved to the movement-between-units document they point to, and the
		/// certificate itself is not returned.
		/// </summary>
		private IDocument GetDocumentById(Guid documentId, DocumentType documentType)
			{
			switch (documentType)
				{
				// Unknown yields null rather than an exception, so callers receive no document.
				case DocumentType.Unknown:
					{
					return null;
					}

				case DocumentType.IncomingInvoice:
					{
					return incomingInvoiceDataManager.GetById(documentId);
					}

				case DocumentType.MovingBetweenUnits:
					{
					return movingBetweenUnitsDataManager.GetById(documentId);
					}

				case DocumentType.Moving:
					{
					return movingDataManager.GetById(documentId);
					}

				case DocumentType.ReturnToSupplier:
					{
					return returnToSupplierDataManager.GetById(documentId);
					}

				case DocumentType.SalesInvoice:
					{
					return salesInvoiceDataManager.GetById(documentId);
					}

				case DocumentType.ReturnFromBuyer:
					{
					return returnFromBuyerDataManager.GetById(documentId);
					}

				case DocumentType.Acknowledgment:
					{
					// Acknowledgments cannot be loaded by ID; every call with this type throws.
					throw new NotImplementedException();
					}

				case DocumentType.MovingBetweenUnitsAcceptanceCertificate:
					{
					// Two lookups: the certificate supplies the ID of its movement, and that
					// movement is returned, so callers see the movement's sender, recipient,
					// number and date.
					var acceptanceCertificate = movingBetweenUnitsAcceptanceCertificateDataManager.GetById(documentId);

					return movingBetweenUnitsDataManager.GetById(acceptanceCertificate.MovingBetweenUnitsId);
					}

				default:
					{
					throw new ArgumentOutOfRangeException("documentType");
					}
				}
			}

		/// <summary>
		/// Range counterpart of GetDocumentById; the bounds are passed unchanged to each data
		/// manager, which decides how they apply.
		/// </summary>
		private IEnumerable<IDocument> GetDocumentByDate(DateTime startDate, DateTime endDate, DocumentType documentType)
			{
			switch (documentType)
				{
				case DocumentType.Unknown:
					{
					return null;
					}

				case DocumentType.IncomingInvoice:
					{
					return incomingInvoiceDataManager.GetByDate(startDate, endDate);
					}

				case DocumentType.MovingBetweenUnits:
					{
					return movingBetweenUnitsDataManager.GetByDate(startDate, endDate);
					}

				case DocumentType.Moving:
					{
					return movingDataManager.GetByDate(startDate, endDate);
					}

				case DocumentType.ReturnToSupplier:
					{
					return returnToSupplierDataManager.GetByDate(startDate, endDate);
					}

				case DocumentType.SalesInvoice:
					{
					return salesInvoiceDataManager.GetByDate(startDate, endDate);
					}

				case DocumentType.ReturnFromBuyer:
					{
					return returnFromBuyerDataManager.GetByDate(startDate, endDate);
					}

				case DocumentType.Acknowledgment:
					{
					throw new NotImplementedException();
					}

				// Unlike the single-ID lookup, this branch returns the certificates themselves
				// rather than their linked movements.
				case DocumentType.MovingBetweenUnitsAcceptanceCertificate:
					{
					return movingBetweenUnitsAcceptanceCertificateDataManager.GetByDate(startDate, endDate);
					}

				default:
					{
					throw new ArgumentOutOfRangeException("documentType");
					}
				}
			}

		#region IEdmDocumentSelectionPolicy Members

		/// <summary>
		///     Возвращает документ по переданным параметрам
		/// </summary>
		/// <param name="documentId">Id документа</param>
		/// <param name="documentType">Тип документа</param>
		/// <returns>Документ</returns>
		public IDocument GetEdmDocument(Guid documentId, DocumentType documentType) {
			// Delegates directly, so the result is null for Unknown.
			var document = GetDocumentById(documentId, documentType);

			return document;
		}

		/// <summary>
		///     Возвращает документы по переданным параметрам
		/// </summary>
		/// <param name="startDate">Начальная дата периода</param>
		/// <param name="endDate">Конечная дата периода</param>
		/// <param name="documentType">Тип документа</param>
		/// <returns>Список документов</returns>
		public IEnumerable<IDocument> GetEdmDocuments(DateTime startDate, DateTime endDate, DocumentType documentType) {
			// Returns null for Unknown, so a caller that enumerates the result throws
			// NullReferenceException; the importer's per-type catch logs that case.
			return GetDocumentByDate(startDate, endDate, documentType);
		}

		#endregion
	}
}
