/*
 * Adapts one INVOICE_OUT_ITEM to the supplier data check contract. Properties mostly pass item
 * fields straight through. SupplierDataCheckAttribute marks link the class and individual
 * properties to check types. The pricing item is loaded only when PricingItem is first read.
 * Members tagged as unsupported throw NotSupportedException, so callers must not read them for
 * invoice-out items.
 */
using System;
using ralraRex.Contracts.Client;
using ralraRex.Pricing.Compilation;
using ralraRex.SupplierDataCheck;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Registers this adapter under the invoice-out check type; the property-level attributes below
    /// select which values feed which checks.
    /// </summary>
    [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_InvoiceOut)]
    class InvoiceOutSupplierCheckItem : SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem, IHasPricingItem
    {
        readonly INVOICE_OUT_ITEM _item;
        /// <summary>
        /// Lazy runs the load at most once per instance, and not at all if PricingItem is never
        /// read; with the default Lazy mode, an exception from the factory is cached and rethrown
        /// on later reads.
        /// </summary>
        readonly Lazy<InvoiceOutPricingItem> _lazyPricingItem;

        public InvoiceOutSupplierCheckItem(INVOICE_OUT_ITEM item)
        {
            // The getters below dereference _item without checks, so a null item is rejected here
            // rather than on the first property read.
            if (item == null) { throw new ArgumentNullException("item"); }

            _item = item;
            // The lambda captures the same item reference stored in _item and builds a new
            // business-logic object for the one load.
            _lazyPricingItem = new Lazy<InvoiceOutPricingItem>(() => { var bl = new INVOICE_OUT_ITEM_BL(); return bl.LoadPricingItem(item); });
        }

        public INVOICE_OUT_ITEM Item { get { return _item; } }

        [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_GoodsName)]
        public string GOODS_NAME { get { return _item.GOODS_NAME; } }

        public decimal ProducerPrice { get { throw new NotSupportedException("InvoiceOutSupplierCheckItem doesn't support ProducerPrice property"); } }
        public decimal RegisterPrice { get { throw new NotSupportedException("InvoiceOutSupplierCheckItem doesn't support RegisterPrice property"); } }

        /// <summary>
        /// Explicit interface member, reachable only through ISupplierDataCheckItem; it returns the
        /// same PRICE_SAL as the public property below, whose four attributes let one value feed
        /// four check types.
        /// </summary>
        decimal SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.RetailPriceVat { get { return _item.PRICE_SAL; } }
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_RetailPriceVat)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_TaxAdPrice)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_RetailPrice)]
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_RetailAdPrice)]
        public decimal PRICE_SAL { get { return _item.PRICE_SAL; } }

        decimal SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.RetailVat { get { return _item.VAT_SAL; } }
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_RetailVat)]
        public decimal VAT_SAL { get { return _item.VAT_SAL; } }

        /// <summary>
        /// RetailAdprice and ADPRICE_SAL return the same field; only ADPRICE_SAL carries a check
        /// attribute.
        /// </summary>
        public decimal RetailAdprice { get { return _item.ADPRICE_SAL; } }
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_RetailAdPrice)]
        public decimal ADPRICE_SAL { get { return _item.ADPRICE_SAL; } }

        public decimal SupplierAdprice { get { throw new NotSupportedException("InvoiceOutSupplierCheckItem doesn't support SupplierAdprice property"); } }
        /// <summary>
        /// Net supplier price is PRICE_SUP minus PVAT_SUP; for example, PRICE_SUP 110 and PVAT_SUP
        /// 10 give 100.
        /// </summary>
        public decimal SupplierPriceNoVat { get { return _item.PRICE_SUP - _item.PVAT_SUP; } }
        public decimal SupplierPriceVat { get { return _item.PRICE_SUP; } }
        [SupplierDataCheckAttribute(TypeSupplierDataCheck.TypeSupplierDataCheck_PriceSupplierVat)]
        public decimal PRICE_SUP { get { return _item.PRICE_SUP; } }
        public decimal SupplierVat { get { return _item.VAT_SUP; } }

        public long IdGoods { get { return _item.ID_GOODS; } }

        public bool SupplierUseVat { get { throw new NotSupportedException("InvoiceOutSupplierCheckItem doesn't support SupplierUseVat property"); } }

        /// <summary>
        /// NUMERATOR and DENOMINATOR are read through the item's IContractsGoodsDocItem view rather
        /// than directly.
        /// </summary>
        public int Numerator { get { return ((IContractsGoodsDocItem)_item).NUMERATOR; } }
        public int Denominator { get { return ((IContractsGoodsDocItem)_item).DENOMINATOR; } }

        public DateTime BestBefore { get { return _item.BEST_BEFORE; } }
        public Guid IdLotGlobal { get { return _item.ID_LOT_GLOBAL; } }
        public string SeriesNumber { get { return _item.SERIES_NUMBER; } }

        /// <summary>
        /// The first read triggers INVOICE_OUT_ITEM_BL.LoadPricingItem; later reads return the
        /// cached instance.
        /// </summary>
        public IPricingItem PricingItem { get { return _lazyPricingItem.Value; } }

        /// <summary>
        /// Always false for invoice-out items.
        /// </summary>
        bool SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.PricingUseRetailVat { get { return false; } }

        Guid SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.IdGosContractGoods { get { throw new NotImplementedException(); } }

        System.Collections.Generic.IEnumerable<Kiz.Extensions.Markings.KizItem> SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckItem.KizOrigin { get { throw new NotImplementedException(); } }
        public bool IsKiz { get { throw new NotSupportedException("InvoiceOutSupplierCheckItem doesn't support IsKiz property"); } }
        public Guid IdItemGlobal { get { return _item.ID_INVOICE_OUT_ITEM_GLOBAL; } }
        public string GTIN { get { throw new NotSupportedException("InvoiceOutSupplierCheckItem doesn't support GTIN property"); } }
        public long IdSupplier { get { throw new NotSupportedException("InvoiceOutSupplierCheckItem doesn't support IdSupplier property"); } }
    }
}
