/*
 * Mutable pricing record for one lot that implements IPricingItem. Supplier and retail amounts
 * come in per-unit, with-VAT and quantity-sum forms. LotProjection.CreatePricingItem fills the
 * supplier fields and the retail price and VAT fields. It leaves the retail sums, retail markups,
 * FACT_ADPRICE, RetailPriceChangeReason and IdPriceListGoodsItem at their defaults.
 */
using ralraRex.Pricing.Compilation;
using System;

namespace ralraRex.PList.Data.PriceUpdater
{
    public class LotPricingItem : IPricingItem
    {
        public long IdLot { get; set; }
        public decimal QUANTITY { get; set; }
        public decimal REGISTER_PRICE { get; set; }
        public decimal PRODUCER_PRICE { get; set; }
        public decimal VAT { get; set; }
        public decimal SUPPLIER_ADPRICE { get; set; }
        public decimal SUPPLIER_PRICE { get; set; }
        public decimal SUPPLIER_VAT { get; set; }
        public decimal SUPPLIER_VAT_PER_UNIT { get; set; }
        public decimal SUPPLIER_PRICE_VAT { get; set; }
        public decimal SUPPLIER_SUM { get; set; }
        public decimal SUPPLIER_VAT_SUM { get; set; }
        public decimal SUPPLIER_SUM_VAT { get; set; }
        public decimal RETAIL_ADPRICE_PER_UNIT { get; set; }
        public decimal RETAIL_ADPRICE { get; set; }
        public decimal RETAIL_PRICE { get; set; }
        public decimal RETAIL_VAT { get; set; }
        public decimal RETAIL_PRICE_VAT { get; set; }
        public decimal RETAIL_SUM { get; set; }
        public decimal RETAIL_VAT_SUM { get; set; }
        public decimal RETAIL_SUM_VAT { get; set; }
        public decimal FACT_ADPRICE { get; set; }
        public int NUMERATOR { get; set; }
        public int DENOMINATOR { get; set; }
        public decimal MAX_PRICE_SAL { get; set; }
        /// <summary>
        /// Not set by CreatePricingItem, so it stays null unless assigned later.
        /// </summary>
        public string RetailPriceChangeReason { get; set; } 
        public long IdGoods { get; set; }
        public bool Important { get; set; }
        public long IdStore { get; set; }
        public long IdSupplier { get; set; }
        public Guid IdGosContractGoods { get; set; }
        /// <summary>
        /// Not copied from LotProjection's nullable IdPriceListGoodsItem, so it stays Guid.Empty
        /// unless assigned later.
        /// </summary>
        public Guid IdPriceListGoodsItem { get; set; }
        public Guid IdGoodsGlobal { get; set; }

        /// <summary>
        /// Short diagnostic text with the lot id, the quantity, and the supplier and retail prices
        /// with and without VAT.
        /// </summary>
        public override string ToString()
        {
            return $"IdLot {IdLot}, Qnt {QUANTITY}, SupPriceVAT {SUPPLIER_PRICE_VAT}, SupPriceNoVat {SUPPLIER_PRICE}, RetPriceVAT {RETAIL_PRICE_VAT}, RetPriceNoVat {RETAIL_PRICE}";
        }
    }
}
