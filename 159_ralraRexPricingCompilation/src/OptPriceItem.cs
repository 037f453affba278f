/*
 * Represents one goods lot in the wholesale price calculation, carrying supplier and retail
 * prices, sums, VAT and markups. Each stored field is mapped to a data column through
 * DataProperty. The explicit IPricingItem implementation exposes the same fields under
 * column-style names, so the pricing code reads and writes them through the interface. Prices and
 * quantity are stored per package fraction Numerator/Denominator, and the Unit properties convert
 * them to whole packages, returning 0 instead of dividing by zero.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Compilation
{
    /// <summary>
    /// Партия товара для расчета оптовой цены (строка накладной или остаток на складе). Цены и
    /// количество хранятся на долю упаковки Numerator/Denominator; *Unit - на целую упаковку.
    /// Копируется сериализацией (ObjectCopier, кэш остатков накладной).
    /// </summary>
    [Serializable]
    public class OptPriceItem : IPricingItem
    {
        [DataProperty("ID_LOT_GLOBAL")]
        public Guid IdLotGlobal { get; set; }

        [DataProperty("ID_GOODS")]
        public long IdGoods { get; set; }

        [DataProperty("ID_STORE")]
        public long IdStore { get; set; }

        [DataProperty("ID_SUPPLIER")]
        public long IdSupplier { get; set; }

        [DataProperty("ID_GOS_CONTRACT_GOODS")]
        public Guid IdGosContractGoods { get; set; }

        [DataProperty("ID_PRICING_PRICING_MODEL")]
        public long IdPricingModel { get; set; }

        [DataProperty("ID_PRICING_PRICING_MODEL_OPT_PRICE")]
        public long IdPricingModelOptPrice { get; set; }

        [DataProperty("IMPORTANT")]
        public bool Important { get; set; }

        /// <summary>
        /// Stored in package fractions; QuantityUnit converts it to whole packages.
        /// </summary>
        [DataProperty("QUANTITY")]
        public decimal Quantity { get; set; }

        [DataProperty("REGISTER_PRICE")]
        public decimal RegisterPrice { get; set; }

        [DataProperty("PRODUCER_PRICE")]
        public decimal ProducerPrice { get; set; }

        [DataProperty("VAT")]
        public decimal Vat { get; set; }

        [DataProperty("SUPPLIER_ADPRICE")]
        public decimal SupplierAdprice { get; set; }

        [DataProperty("SUPPLIER_PRICE")]
        public decimal SupplierPrice { get; set; }

        [DataProperty("SUPPLIER_VAT")]
        public decimal SupplierVat { get; set; }

        [DataProperty("SUPPLIER_VAT_PER_UNIT")]
        public decimal SupplierVatPerUnit { get; set; }

        [DataProperty("SUPPLIER_PRICE_VAT")]
        public decimal SupplierPriceVat { get; set; }

        [DataProperty("SUPPLIER_SUM")]
        public decimal SupplierSum { get; set; }

        [DataProperty("SUPPLIER_VAT_SUM")]
        public decimal SupplierVatSum { get; set; }

        [DataProperty("SUPPLIER_SUM_VAT")]
        public decimal SupplierSumVat { get; set; }

        [DataProperty("RETAIL_ADPRICE_PER_UNIT")]
        public decimal RetailAdpricePerUnit { get; set; }

        [DataProperty("RETAIL_ADPRICE")]
        public decimal RetailAdprice { get; set; }

        [DataProperty("RETAIL_PRICE")]
        public decimal RetailPrice { get; set; }

        [DataProperty("RETAIL_VAT")]
        public decimal RetailVat { get; set; }

        [DataProperty("RETAIL_PRICE_VAT")]
        public decimal RetailPriceVat { get; set; }

        [DataProperty("RETAIL_SUM")]
        public decimal RetailSum { get; set; }

        [DataProperty("RETAIL_VAT_SUM")]
        public decimal RetailVatSum { get; set; }

        [DataProperty("RETAIL_SUM_VAT")]
        public decimal RetailSumVat { get; set; }

        [DataProperty("FACT_ADPRICE")]
        public decimal FactAdprice { get; set; }

        /// <summary>Товар (наименование, для сообщений о ходе расчёта).</summary>
        [DataProperty("GOODS_NAME")]
        public string Goods { get; set; }

        /// <summary>
        /// Numerator and Denominator define the package fraction. Either may be zero, in which case
        /// the Unit properties return 0.
        /// </summary>
        [DataProperty("NUMERATOR")]
        public int Numerator { get; set; }

        [DataProperty("DENOMINATOR")]
        public int Denominator { get; set; }

        /// <summary>
        /// Exposed only read-only through IPricingItem, so the pricing code can use it as a limit
        /// but cannot change it through the interface.
        /// </summary>
        [DataProperty("MAX_PRICE_SAL")]
        public decimal MaxPriceSal { get; set; }

        /// <summary>
        /// Unlike the other stored values, it has no DataProperty attribute and is not part of
        /// IPricingItem.
        /// </summary>
        public string RetailPriceChangeReason { get; set; }

        /// <summary>
        /// Количество в целых упаковках.
        /// </summary>
        public decimal QuantityUnit
        {
            // Example: Quantity 10 with Numerator 1 and Denominator 5 gives 10 * 1 / 5 = 2 whole
            // packages. A Denominator of 0 yields 0.
            get { return Denominator == 0 ? 0 : Quantity * Numerator / Denominator; }
        }

        /// <summary>
        /// Цена поставщика с НДС за целую упаковку.
        /// </summary>
        public decimal PriceSupUnit
        {
            // Scales the per-fraction price up to a whole package: SupplierPriceVat 20 with
            // Numerator 1 and Denominator 5 gives 20 * 5 / 1 = 100. Multiplying before dividing
            // avoids rounding the ratio on its own, and a Numerator of 0 yields 0.
            get { return Numerator == 0 ? 0 : SupplierPriceVat * Denominator / Numerator; }
        }

        /// <summary>
        /// Розничная цена с НДС за целую упаковку.
        /// </summary>
        public decimal PriceSalUnit
        {
            // Applies the same conversion as PriceSupUnit to RetailPriceVat; for example, 30 per
            // fraction at 1/5 gives 150 per package.
            get { return Numerator == 0 ? 0 : RetailPriceVat * Denominator / Numerator; }
        }

        #region IPricingItem Members

        /// <summary>
        /// Each interface property reads and writes the matching public property, so a value set
        /// under either name is the same stored value.
        /// </summary>
        decimal IPricingItem.QUANTITY { get { return Quantity; } set { Quantity = value; } }
        decimal IPricingItem.REGISTER_PRICE { get { return RegisterPrice; } set { RegisterPrice = value; } }
        decimal IPricingItem.PRODUCER_PRICE { get { return ProducerPrice; } set { ProducerPrice = value; } }
        decimal IPricingItem.VAT { get { return Vat; } set { Vat = value; } }
        decimal IPricingItem.SUPPLIER_ADPRICE { get { return SupplierAdprice; } set { SupplierAdprice = value; } }
        decimal IPricingItem.SUPPLIER_PRICE { get { return SupplierPrice; } set { SupplierPrice = value; } }
        decimal IPricingItem.SUPPLIER_VAT { get { return SupplierVat; } set { SupplierVat = value; } }
        decimal IPricingItem.SUPPLIER_VAT_PER_UNIT { get { return SupplierVatPerUnit; } set { SupplierVatPerUnit = value; } }
        decimal IPricingItem.SUPPLIER_PRICE_VAT { get { return SupplierPriceVat; } set { SupplierPriceVat = value; } }
        decimal IPricingItem.SUPPLIER_SUM { get { return SupplierSum; } set { SupplierSum = value; } }
        decimal IPricingItem.SUPPLIER_VAT_SUM { get { return SupplierVatSum; } set { SupplierVatSum = value; } }
        decimal IPricingItem.SUPPLIER_SUM_VAT { get { return SupplierSumVat; } set { SupplierSumVat = value; } }
        decimal IPricingItem.RETAIL_ADPRICE_PER_UNIT { get { return RetailAdpricePerUnit; } set { RetailAdpricePerUnit = value; } }
        decimal IPricingItem.RETAIL_ADPRICE { get { return RetailAdprice; } set { RetailAdprice = value; } }
        decimal IPricingItem.RETAIL_PRICE { get { return RetailPrice; } set { RetailPrice = value; } }
        decimal IPricingItem.RETAIL_VAT { get { return RetailVat; } set { RetailVat = value; } }
        decimal IPricingItem.RETAIL_PRICE_VAT { get { return RetailPriceVat; } set { RetailPriceVat = value; } }
        decimal IPricingItem.RETAIL_SUM { get { return RetailSum; } set { RetailSum = value; } }
        decimal IPricingItem.RETAIL_VAT_SUM { get { return RetailVatSum; } set { RetailVatSum = value; } }
        decimal IPricingItem.RETAIL_SUM_VAT { get { return RetailSumVat; } set { RetailSumVat = value; } }
        decimal IPricingItem.FACT_ADPRICE { get { return FactAdprice; } set { FactAdprice = value; } }
        /// <summary>
        /// Numerator, Denominator and MaxPriceSal have only getters here, so they must be set
        /// through the public properties, for example when the lot is filled from data.
        /// </summary>
        int IPricingItem.NUMERATOR { get { return Numerator; } }
        int IPricingItem.DENOMINATOR { get { return Denominator; } }
        decimal IPricingItem.MAX_PRICE_SAL { get { return MaxPriceSal; } }

        #endregion
    }
}
