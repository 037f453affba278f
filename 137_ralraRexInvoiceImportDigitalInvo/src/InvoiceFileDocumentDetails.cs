/*
 * Adapts an imported digital invoice plus a supplier id to the supplier data check's document
 * details interface. Only IdSupplier, Source, DocumentNumber, DocumentDate and the three Kiz
 * values return data. Source is always InvoiceImport, and the other six come from the supplier id
 * or the wrapped invoice, read on each access. Every other member throws NotSupportedException, so
 * code handed this object must touch only the supported members.
 */
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public class InvoiceFileDocumentDetails : ISupplierDataCheckEnvironmentDocumentDetails
    {
        #region Concat fields

        private readonly long _idSupplier;
        private readonly IDigitalInvoice _invoice;

        /// <summary>
        /// There is no null check: a null invoice fails only when an invoice-backed property is
        /// read.
        /// </summary>
        public InvoiceFileDocumentDetails(IDigitalInvoice invoice, long idSupplier)
        {
            this._invoice = invoice;
            this._idSupplier = idSupplier;
        }

        #endregion

        #region ISupplierDataCheckEnvironmentDocumentDetails

        public long IdContractor
        {
            // Throws on read rather than returning a default, so a check that needs the contractor
            // fails instead of seeing 0.
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support IdContractor property"); }
        }

        public SupplierDataCheckSource Source
        {
            // Fixed value that marks the data as coming from invoice import, whatever the wrapped
            // invoice holds.
            get { return SupplierDataCheckSource.InvoiceImport; }
        }

        public string StoreType
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support StoreType property"); }
        }

        public long IdStore
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support IdStore property"); }
        }

        public long IdStoreIn
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support IdStoreIn property"); }
        }
        public long IdStoreOut
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support IdStoreOut property"); }
        }

        public long IdSupplier
        {
            // Comes from the constructor argument, not from the invoice.
            get { return _idSupplier; }
        }

        public string DocumentNumber
        {
            // Read from the invoice on every access, so later changes to the invoice object show
            // through.
            get { return _invoice.DocumentNumber; }
        }

        public System.DateTime DocumentDate
        {
            // The invoice's Date is reported as the document date.
            get { return _invoice.Date; }
        }

        public System.Guid IdInvoiceGlobal
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support IdInvoiceGlobal property"); }
        }

        public decimal TotalSumWithVat
        {
            // The sums and contract ids likewise throw, so none of them can be read from this
            // adapter.
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support TotalSumWithVat property"); }
        }

        public System.DateTime OriginalDocumentDate
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support OriginalDocumentDate property"); }
        }

        public System.Guid IdGosContract
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support IdGosContract property"); }
        }

        public System.Guid IdContract
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support IdContract property"); }
        }

        public decimal SupplierSumWithVat
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support SupplierSumWithVat property"); }
        }

        public decimal SupplierSumVat
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support SupplierSumVat property"); }
        }

        public string KizCode
        {
            // The Kiz values pass straight through from the invoice, including a null
            // KizAcceptionType.
            get { return _invoice.KizCode; }
        }

        public string KizCodeSup
        {
            get { return _invoice.KizCodeSup; }
        }

        public short? KizAcceptionType
        {
            get { return _invoice.KizAcceptionType; }
        }

        public object Tag
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support Tag property"); }
        }

        public bool IsAgentContract
        {
            get { throw new System.NotSupportedException("InvoiceFileDocumentDetails doesn't support IsAgentContract property"); }
        }

        #endregion
    }
}
