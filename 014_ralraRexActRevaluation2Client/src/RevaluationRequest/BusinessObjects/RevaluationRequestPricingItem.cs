/*
 * Row of a revaluation request that the pricing engine prices. Its register, producer and supplier
 * figures reach the engine through IPricingItem as read-only inputs. The engine writes its retail
 * results (ad price, price, VAT, sums) back into the row's own mapped properties. The same figures
 * are also presented to revaluation code through IActRevaluation and IActRevaluationItem. All
 * interface members are explicit, so callers reach them only through those interfaces, while the
 * public properties carry the data and XML mappings.
 */
using System;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public class RevaluationRequestPricingItem : IPricingItem, IActRevaluation, IActRevaluationItem
    {
        #region IActRevaluation Members

        long IActRevaluation.IdContractor 
        {
            get { return IdContractor; }
        }
        #endregion

        #region Data properties

        /// <summary>
        /// Only the pricing model, lot, quantity, retail figures and NotValid have XML mappings;
        /// the identity, supplier, register and limit fields are data-only.
        /// </summary>
        [DataProperty("ID_PRICING_MODEL"), XmlProperty("ID_PRICING_MODEL")]
        public long IdPricingModel { get; set; }

        [DataProperty("ID_LOT_GLOBAL"), XmlProperty("ID_LOT_GLOBAL")]
        public Guid IdLotGlobal { get; set; }

        [DataProperty("ID_GOODS")]
        public long IdGoods { get; set; }

        /// <summary>
        /// Important, IdStore, IdSupplier and IdGosContractGoods, together with IdGoods, are read
        /// by the RevaluationRequestCalculator overrides.
        /// </summary>
        [DataProperty("IMPORTANT")]
        public bool Important { get; set; }

        [DataProperty("ID_CONTRACTOR")]
        public long IdContractor { get; set; }

        [DataProperty("ID_STORE")]
        public long IdStore { get; set; }

        [DataProperty("ID_SUPPLIER")]
        public long IdSupplier { get; set; }

        [DataProperty("ID_GOS_CONTRACT_GOODS")]
        public Guid IdGosContractGoods { get; set; }

        [DataProperty("QUANTITY"), XmlProperty("QUANTITY", false)]
        public decimal Quantity { get; set; }

        [DataProperty("PRICE_REG")]
        public decimal PriceReg { get; set; }

        [DataProperty("PRICE_PROD")]
        public decimal PriceProd { get; set; }

        [DataProperty("VAT")]
        public decimal Vat { get; set; }

        [DataProperty("ADPRICE_SUP")]
        public decimal AdpriceSup { get; set; }

        [DataProperty("PRICE_SUP")]
        public decimal PriceSup { get; set; }

        [DataProperty("VAT_SUP")]
        public decimal VatSup { get; set; }

        [DataProperty("PVAT_SUP")]
        public decimal PVatSup { get; set; }

        [DataProperty("PRICE_SUP_VAT")]
        public decimal PriceSupVat { get; set; }

        [DataProperty("SUM_SUP")]
        public decimal SumSup { get; set; }

        [DataProperty("SVAT_SUP")]
        public decimal SVatSup { get; set; }

        [DataProperty("SUM_SUP_VAT")]
        public decimal SumSupVat { get; set; }

        [DataProperty("ADPRICE_SAL"), XmlProperty("ADPRICE_SAL", false)]
        public decimal AdpriceSal { get; set; }

        [DataProperty("PRICE_SAL"), XmlProperty("PRICE_SAL", false)]
        public decimal PriceSal { get; set; }

        [DataProperty("VAT_SAL"), XmlProperty("VAT_SAL", false)]
        public decimal VatSal { get; set; }

        [DataProperty("PRICE_SAL_VAT"), XmlProperty("PRICE_SAL_VAT", false)]
        public decimal PriceSalVat { get; set; }

        [DataProperty("SUM_SAL"), XmlProperty("SUM_SAL", false)]
        public decimal SumSal { get; set; }

        [DataProperty("SVAT_SAL"), XmlProperty("SVAT_SAL", false)]
        public decimal SVatSal { get; set; }

        [DataProperty("SUM_SAL_VAT"), XmlProperty("SUM_SAL_VAT", false)]
        public decimal SumSalVat { get; set; }

        [DataProperty("NUMERATOR")]
        public int Numerator { get; set; }

        [DataProperty("DENOMINATOR")]
        public int Denominator { get; set; }

        [DataProperty("MAX_PRICE_SAL")]
        public decimal MaxPriceSal { get; set; }

        [DataProperty("BEST_BEFORE")]
        public DateTime BestBefore { get; set; }

        /// <summary>
        /// No IPricingItem setter writes OriginalPriceSal, so it keeps its loaded value while the
        /// engine rewrites the retail fields.
        /// </summary>
        [DataProperty("ORIGINAL_PRICE_SAL")]
        public decimal OriginalPriceSal { get; set; }

        /// <summary>
        /// NotValid has no data column and exists only in the XML form.
        /// </summary>
        [XmlProperty("NOT_VALID")]
        public bool NotValid { get; set; }

        #endregion Data properties

        #region IPricingItem members

        /// <summary>
        /// Input-side members: the getters feed stored values to the engine, and the empty setters
        /// discard any write. Quantity, register, producer and supplier figures therefore stay as
        /// loaded.
        /// </summary>
        decimal IPricingItem.QUANTITY
        {
            get { return Quantity; }
            set { }
        }

        decimal IPricingItem.REGISTER_PRICE
        {
            get { return this.PriceReg; }
            set { }
        }

        decimal IPricingItem.PRODUCER_PRICE
        {
            get { return this.PriceProd; }
            set { }
        }

        decimal IPricingItem.VAT
        {
            get { return this.Vat; }
            set { }
        }

        decimal IPricingItem.SUPPLIER_ADPRICE
        {
            get { return this.AdpriceSup; }
            set { }
        }

        decimal IPricingItem.SUPPLIER_PRICE
        {
            get { return this.PriceSup; }
            set { }
        }

        decimal IPricingItem.SUPPLIER_VAT
        {
            get { return this.VatSup; }
            set { }
        }

        decimal IPricingItem.SUPPLIER_VAT_PER_UNIT
        {
            get { return this.PVatSup; }
            set { }
        }

        decimal IPricingItem.SUPPLIER_PRICE_VAT
        {
            get { return this.PriceSupVat; }
            set { }
        }

        decimal IPricingItem.SUPPLIER_SUM
        {
            get { return this.SumSup; }
            set { }
        }

        decimal IPricingItem.SUPPLIER_VAT_SUM
        {
            get { return this.SVatSup; }
            set { }
        }

        decimal IPricingItem.SUPPLIER_SUM_VAT
        {
            get { return this.SumSupVat; }
            set { }
        }

        /// <summary>
        /// Auto-implemented explicit members with hidden backing fields: the engine can store and
        /// read this value, but no public property or mapping exposes it.
        /// </summary>
        decimal IPricingItem.RETAIL_ADPRICE_PER_UNIT
        {
            get;set;
        }

        /// <summary>
        /// Output-side members: each engine write goes straight into the matching mapped retail
        /// property, so computed prices land in AdpriceSal, PriceSal, VatSal, PriceSalVat, SumSal,
        /// SVatSal and SumSalVat.
        /// </summary>
        decimal IPricingItem.RETAIL_ADPRICE
        {
            get { return this.AdpriceSal; }
            set { this.AdpriceSal = value; }
        }

        decimal IPricingItem.RETAIL_PRICE
        {
            get { return this.PriceSal; }
            set { this.PriceSal = value; }
        }

        decimal IPricingItem.RETAIL_VAT
        {
            get { return this.VatSal; }
            set { this.VatSal = value; }
        }

        decimal IPricingItem.RETAIL_PRICE_VAT
        {
            get { return this.PriceSalVat; }
            set { this.PriceSalVat = value; }
        }

        decimal IPricingItem.RETAIL_SUM
        {
            get { return this.SumSal; }
            set { this.SumSal = value; }
        }

        decimal IPricingItem.RETAIL_VAT_SUM
        {
            get { return this.SVatSal; }
            set { this.SVatSal = value; }
        }

        decimal IPricingItem.RETAIL_SUM_VAT
        {
            get { return this.SumSalVat; }
            set { this.SumSalVat = value; }
        }

        /// <summary>
        /// Same as RETAIL_ADPRICE_PER_UNIT: the value is kept only in a hidden backing field.
        /// </summary>
        decimal IPricingItem.FACT_ADPRICE
        {
            get;
            set;
        }

        /// <summary>
        /// Only a getter is implemented, so through IPricingItem the engine reads these three
        /// values but cannot change them.
        /// </summary>
        int IPricingItem.NUMERATOR
        {
            get { return this.Numerator; }
        }

        int IPricingItem.DENOMINATOR
        {
            get { return this.Denominator; }
        }

        decimal IPricingItem.MAX_PRICE_SAL
        {
            get { return MaxPriceSal; }
        }

        #endregion

        #region IActRevaluationItem Members

        long IActRevaluationItem.IdGoods
        {
            get { return IdGoods; }
        }

        decimal IActRevaluationItem.OriginalPriceSal
        {
            get { return OriginalPriceSal; }
        }

        /// <summary>
        /// Reports PriceSalVat, not PriceSal, so readers of IActRevaluationItem.PriceSal see the
        /// value that RETAIL_PRICE_VAT writes. For example, with PriceSal 100 and PriceSalVat 110,
        /// this returns 110.
        /// </summary>
        decimal IActRevaluationItem.PriceSal
        {
            get { return this.PriceSalVat; }
        }

        DateTime IActRevaluationItem.BestBefore
        {
            get
            {
                return BestBefore;
            }
        }

        int IActRevaluationItem.Denominator
        {
            get { return this.Denominator; }
        }

        int IActRevaluationItem.Numerator
        {
            get { return this.Numerator; }
        }

        decimal IActRevaluationItem.AdpriceSal
        {
            get { return this.AdpriceSal; }
        }

        #endregion

        /// <summary>
        /// Has no data or XML mapping and no interface member.
        /// </summary>
        public string RetailPriceChangeReason { get; set; }
    }
}
