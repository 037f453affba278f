/*
 * Presents an import-remains document to the supplier data check as a document environment tagged
 * with the ImportRemainsDoc source. Only the store, document date, contractor and total sum are
 * read from the wrapped object. Every other member throws NotSupportedException, so any caller
 * reading them fails for this source. The same ID_STORE answers both IdStore and IdStoreIn.
 */
using System;
using System.Linq;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.ImportRemains.Server {
	public class ImportRemainsSupplierDataCheckEnvironment : ISupplierDataCheckEnvironmentDocumentDetails {
		/// <summary>
		/// The document is held by reference, so each property read reflects the document's state
		/// at that moment.
		/// </summary>
		private readonly IMPORT_REMAINS _obj;

		/// <summary>
		/// The document is stored without a null check. A null document makes reading IdStore,
		/// IdStoreIn, DocumentDate, IdContractor or TotalSumWithVat throw.
		/// </summary>
		public ImportRemainsSupplierDataCheckEnvironment(IMPORT_REMAINS obj) {
			_obj = obj;
		}

		public SupplierDataCheckSource Source {
			get { return SupplierDataCheckSource.ImportRemainsDoc; }
		}

		public string StoreType {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support StoreType property"); }
		}

		public long IdStore {
			get { return _obj.ID_STORE; }
		}

		public long IdStoreIn {
			get { return _obj.ID_STORE; }
		}

		public long IdStoreOut {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support IdStoreOut property"); }
		}

		public long IdSupplier {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support IdSupplier property"); }
		}

		public string DocumentNumber {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support DocumentNumber property"); }
		}

		public DateTime DocumentDate {
			get { return _obj.DOCUMENT_DATE; }
		}

		public Guid IdInvoiceGlobal {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support IdInvoiceGlobal property"); }
		}

		public long IdContractor {
			get { return _obj.ID_CONTRACTOR; }
		}

		/// <summary>
		/// Recomputed on every read as the sum of retail price with VAT times quantity over all
		/// items. For example, lines of 10 x 2 and 5 x 3 give 35, and an empty list gives 0.
		/// </summary>
		public decimal TotalSumWithVat {
			get { return _obj.Items.Sum(item => (item.RETAIL_PRICE_VAT * item.QUANTITY)); }
		}

		public DateTime OriginalDocumentDate {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support OriginalDocumentDate property"); }
		}

		public Guid IdGosContract {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support IdGosContract property"); }
		}

		public Guid IdContract {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support IdContract property"); }
		}

		public decimal SupplierSumWithVat {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support SupplierSumWithVat property"); }
		}

		public decimal SupplierSumVat {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support SupplierSumVat property"); }
		}

		public short? KizAcceptionType {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support KizAcceptionType property"); }
		}

		public string KizCode {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support KizCode property"); }
		}

		public string KizCodeSup {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support KizCodeSup property"); }
		}

		public object Tag {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support Tag property"); }
		}

		public bool IsAgentContract {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckEnvironment doesn't support IsAgentContract property"); }
		}
	}
}
