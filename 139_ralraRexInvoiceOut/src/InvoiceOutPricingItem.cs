/*
 * Holds a set of decimal price, VAT and sum values, an integer numerator and denominator pair, and
 * a text reason, all as plain settable properties that satisfy IPricingItem.
 * InvoiceOutSupplierCheckItem gets an instance from INVOICE_OUT_ITEM_BL.LoadPricingItem and hands
 * it out as its PricingItem.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Pricing.Compilation;

namespace ralraRex.InvoiceOut
{
    #region InvoiceOutPricingItem
    public class InvoiceOutPricingItem : IPricingItem
    {
        public decimal QUANTITY { get; set; }
        public decimal REGISTER_PRICE { get; set; }
        public decimal PRODUCER_PRICE { get; set; }
        public decimal VAT { get; set; }

        /// <summary>
        /// Supplier-side unit prices, VAT and per-line sums; each is an independent auto-property,
        /// so nothing here keeps them consistent with each other.
        /// </summary>
        public decimal SUPPLIER_ADPRICE { get; set; }
        public decimal SUPPLIER_PRICE { get; set; }
        public decimal SUPPLIER_VAT { get; set; }
        public decimal SUPPLIER_VAT_PER_UNIT { get; set; }
        public decimal SUPPLIER_PRICE_VAT { get; set; }
        public decimal SUPPLIER_SUM { get; set; }
        public decimal SUPPLIER_VAT_SUM { get; set; }
        public decimal SUPPLIER_SUM_VAT { get; set; }

        /// <summary>
        /// Retail-side counterparts of the supplier group above, with an extra per-unit added
        /// price.
        /// </summary>
        public decimal RETAIL_ADPRICE_PER_UNIT { get; set; }
        public decimal RETAIL_ADPRICE { get; set; }
        public decimal RETAIL_PRICE { get; set; }
        public decimal RETAIL_VAT { get; set; }
        public decimal RETAIL_PRICE_VAT { get; set; }
        public decimal RETAIL_SUM { get; set; }
        public decimal RETAIL_VAT_SUM { get; set; }
        public decimal RETAIL_SUM_VAT { get; set; }

        public decimal FACT_ADPRICE { get; set; }
        /// <summary>
        /// Numerator and denominator are integers, unlike the decimal money fields around them.
        /// </summary>
        public int NUMERATOR { get; set; }
        public int DENOMINATOR { get; set; }
        public decimal MAX_PRICE_SAL { get; set; }

        public string RetailPriceChangeReason { get; set; }

        public void AssignItem(INVOICE_OUT_ITEM item)
        {
        }
    }
    #endregion
}
