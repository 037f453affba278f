/*
 * Adapts an outgoing invoice to the supplier data check document interface. Store, number, dates,
 * contract and contractor are read from the wrapped invoice on every get, so later edits to the
 * invoice are visible. The supplier is looked up through the entity cache, and the total is summed
 * from the lines. Properties the invoice cannot supply throw NotSupportedException, so callers
 * must not read them for this source.
 */
using System;
using System.Linq;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.Pricing.Compilation;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.InvoiceOut
{
    class EnvironmentDocumentDetails : ISupplierDataCheckEnvironmentDocumentDetails
    {
        private readonly IEntityCache _entityCache;
        
        private readonly INVOICE_OUT _invoiceOut;

        /// <summary>
        /// Both arguments are checked before any field is set. The pricing environment is fixed
        /// here with the InvoiceOut source and is never replaced.
        /// </summary>
        public EnvironmentDocumentDetails(INVOICE_OUT invoiceOut, IEntityCache entityCache)
        {
            if (invoiceOut == null) throw new ArgumentNullException("invoiceOut");
            if (entityCache == null) throw new ArgumentNullException("entityCache");
            _invoiceOut = invoiceOut;
            _entityCache = entityCache;
            PricingEnvironment = new InvoiceOutPricingEnvironment 
                {
                    PricingSource = PricingSourceType.InvoiceOut
                };
        }

        public IPricingEnvironment PricingEnvironment { get; private set; }

        public SupplierDataCheckSource Source
        {
            get { return SupplierDataCheckSource.InvoiceOut; }
        }

        public string StoreType
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't supports StoreType property"); }
        }

        /// <summary>
        /// IdStore and IdStoreOut both return the invoice's single ID_STORE.
        /// </summary>
        public long IdStore
        {
            get { return _invoiceOut.ID_STORE; }
        }

        public long IdStoreIn
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't supports IdStoreIn property"); }
        }

        public long IdStoreOut
        {
            get { return _invoiceOut.ID_STORE; }
        }

        public long IdSupplier
        {
            get
            {
                // The supplier is the contractor of the invoice's store, fetched from the cache on
                // each read.
                var store = _entityCache.GetEntity<StoreProjection>(_invoiceOut.ID_STORE);
                return store.IdContractor;
            }
        }

        public string DocumentNumber
        {
            get { return _invoiceOut.DOC_NUM; }
        }

        public DateTime DocumentDate
        {
            get { return _invoiceOut.DOC_DATE; }
        }

        public Guid IdInvoiceGlobal
        {
            get { return _invoiceOut.ID_INVOICE_OUT_GLOBAL; }
        }

        public decimal TotalSumWithVat
        {
            get
            {
                // Recomputed on every read as the sum of quantity times sale price, e.g. 2 × 10.50
                // + 1 × 4 = 25; an invoice with no lines gives 0.
                return _invoiceOut.Items.Sum(item => item.QUANTITY*item.PRICE_SAL);
            }
        }

        public long IdContractor
        {
            // The contractor reported here is the recipient, ID_CONTRACTOR_TO.
            get { return _invoiceOut.ID_CONTRACTOR_TO; }
        }

        public DateTime OriginalDocumentDate
        {
            // Taken from DATE, which is a separate column from the DOC_DATE behind DocumentDate.
            get { return _invoiceOut.DATE; }
        }

        public Guid IdGosContract
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't support IdGosContract property"); }
        }

        public Guid IdContract
        {
            get { return _invoiceOut.ID_CONTRACTS_GLOBAL; }
        }

        public decimal SupplierSumWithVat
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't support SupplierSumWithVat property"); }
        }

        public decimal SupplierSumVat
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't support SupplierSumVat property"); }
        }

        public short? KizAcceptionType
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't support KizAcceptionType property"); }
        }

        public string KizCode
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't support KizCode property"); }
        }

        public string KizCodeSup
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't support KizCodeSup property"); }
        }

        public object Tag
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't support Tag property"); }
        }

        public bool IsAgentContract
        {
            get { throw new NotSupportedException("EnvironmentDocumentDetails doesn't supports IsAgentContract property"); }
        }

        /// <summary>
        /// Minimal pricing environment that carries only the source type; the constructor sets it
        /// to InvoiceOut.
        /// </summary>
        internal class InvoiceOutPricingEnvironment : IPricingEnvironment
        {
            public PricingSourceType PricingSource { get; set; }
        }
    }
}
