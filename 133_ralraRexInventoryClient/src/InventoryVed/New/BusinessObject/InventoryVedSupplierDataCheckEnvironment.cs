/*
 * Adapts one INVENTORY_VED to the supplier data check's document-details interface, reading its
 * header and items each time a property is accessed. Only the source, store, document number and
 * date, contractor and retail total are answered. Every other member throws NotSupportedException
 * when read, so a check that touches one of them fails for this kind of document.
 */
namespace ralraRex.Inventory.Client.InventoryVed.New.BusinessObject
{
    using System;
    using SupplierDataCheck;
    using ralraRex.SupplierDataCheck.SupplierDataCheck;
    using System.Linq;
    using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;

    public class InventoryVedSupplierDataCheckEnvironment : ISupplierDataCheckEnvironmentDocumentDetails
    {
        /// <summary>
        /// The document is held by reference, so each getter returns its state at the moment of
        /// reading, not at construction; a null document makes every supported getter except Source
        /// throw.
        /// </summary>
        private readonly INVENTORY_VED _obj;

        public InventoryVedSupplierDataCheckEnvironment(INVENTORY_VED obj)
        {
            _obj = obj;
        }

        public SupplierDataCheckSource Source
        {
            get { return SupplierDataCheckSource.InventoryVed; }
        }

        public string StoreType
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support StoreType property"); }
        }

        public long IdStore
        {
            get { return _obj.ID_STORE; }
        }

        /// <summary>
        /// This returns the same value as IdStore, because the document has a single store, which
        /// is exposed as the incoming side; there is no outgoing store, so IdStoreOut throws.
        /// </summary>
        public long IdStoreIn
        {
            get { return _obj.ID_STORE; }
        }

        public long IdStoreOut
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support IdStoreOut property"); }
        }

        public long IdSupplier
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support IdSupplier property"); }
        }

        public string DocumentNumber
        {
            get { return _obj.DOC_NUM; }
        }

        public DateTime DocumentDate
        {
            get { return _obj.DOC_DATE; }
        }

        public Guid IdInvoiceGlobal
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support IdInvoiceGlobal property"); }
        }

        public decimal TotalSumWithVat
        {
            get
            {
                // Null ITEMS yields 0, and an empty list also sums to 0. For example, lines of 2 ×
                // 10.50 and 1 × 4 give 25.00, using retail prices with VAT rather than supplier
                // prices.
                if (_obj.ITEMS != null)
                    return _obj.ITEMS.Sum(item => item.QUANTITY * item.RETAIL_PRICE_VAT);
                else
                    return 0;
            }
        }

        public long IdContractor
        {
            get { return _obj.ID_CONTRACTOR; }
        }

        public DateTime OriginalDocumentDate
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support OriginalDocumentDate property"); }
        }

        public Guid IdGosContract
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support IdGosContract property"); }
        }

        public Guid IdContract
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support IdContract property"); }
        }

        public decimal SupplierSumWithVat
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support SupplierSumWithVat property"); }
        }

        public decimal SupplierSumVat
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support SupplierSumVat property"); }
        }

        public short? KizAcceptionType
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support KizAcceptionType property"); }
        }

        public string KizCode
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support KizCode property"); }
        }

        public string KizCodeSup
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support KizCodeSup property"); }
        }

        public object Tag
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support Tag property"); }
        }

        public bool IsAgentContract
        {
            get { throw new NotSupportedException("InventoryVedSupplierDataCheckEnvironment doesn't support IsAgentContract property"); }
        }
    }
}
