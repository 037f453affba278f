/*
 * Holds one stock lot row used when a price list is calculated: supplier and retail prices, VAT
 * and sums, the pack fraction and the assortment-plan limits. Most properties are plain fields
 * tagged with a DataProperty column name, and this is the type SyteTorBl.LoadRemains loads its
 * rows into. SyteTorBl.SaveCalculated later reads only ID_LOT_GLOBAL and RETAIL_PRICE_VAT back
 * from each item. The same object also answers IAssortmentPlanPosition through explicit members
 * that read the AP_ properties. No property checks or recomputes anything, so totals and VAT
 * values agree only if the calculating code sets them together.
 */
using System;
using ralraRex.Pricing.Compilation;
using ralraRex.MetaData.Server;

namespace ralraRex.SyteTor.BusinessObject
{
    public class SyteTorPricingItem : IPricingItem, IAssortmentPlanPosition
    {
        #region данные

        private decimal _quantity;
        private decimal _registerPrice;
        private decimal _producerPrice;
        private decimal _vat;
        private decimal _supplierAdprice;
        private decimal _supplierPrice;
        private decimal _supplierVat;
        private decimal _supplierVatPerUnit;
        private decimal _supplierPriceVat;
        private decimal _supplierSum;
        private decimal _supplierVatSum;
        private decimal _supplierSumVat;

        private decimal _retailAdpricePerUnit;
        private decimal _retailAdprice;
        private decimal _retailPrice;
        private decimal _retailVat;
        private decimal _retailPriceVat;
        private decimal _retailSum;
        private decimal _retailVatSum;
        private decimal _retailSumVat;
        private decimal _factAdprice;

        private int _numerator;
        private int _denominator;
        private decimal _maxPriceSal;
        private long _id_goods;
        private bool _important;
        private long _id_store;
        private long _id_supplier;
        private Guid _id_gos_contract_goods;

        private long _id_sytetor_item;

        #endregion данные

        private Guid _id_lot_global;

        [DataProperty("QUANTITY")]
        public decimal QUANTITY
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        [DataProperty("REGISTER_PRICE")]
        public decimal REGISTER_PRICE
        {
            get { return _registerPrice; }
            set { _registerPrice =value; }
        }

        [DataProperty("PRODUCER_PRICE")]
        public decimal PRODUCER_PRICE
        {
            get { return _producerPrice; }
            set { _producerPrice = value;}
        }

        [DataProperty("VAT")]
        public decimal VAT
        {
            get { return _vat; }
            set { _vat = value; }
        }

        /// <summary>
        /// The DataProperty string names the column, and it often differs from the property name.
        /// For example, SUPPLIER_ADPRICE is tagged ADPRICE_SUP and SUPPLIER_VAT_PER_UNIT is tagged
        /// PVAT_SUP. Renaming the property leaves the binding as it is, but editing the string
        /// changes it.
        /// </summary>
        [DataProperty("ADPRICE_SUP")]
        public decimal SUPPLIER_ADPRICE
        {
            get { return _supplierAdprice; }
            set { _supplierAdprice = value; }
        }

        [DataProperty("PRICE_SUP")]
        public decimal SUPPLIER_PRICE
        {
            get { return _supplierPrice; }
            set { _supplierPrice = value; }
        }

        [DataProperty("VAT_SUP")]
        public decimal SUPPLIER_VAT
        {
            get { return _supplierVat; }
            set { _supplierVat = value; }
        }

        [DataProperty("PVAT_SUP")]
        public decimal SUPPLIER_VAT_PER_UNIT
        {
            get { return _supplierVatPerUnit; }
            set { _supplierVatPerUnit = value; }
        }

        [DataProperty("PRICE_SUP_VAT")]
        public decimal SUPPLIER_PRICE_VAT
        {
            get { return _supplierPriceVat; }
            set { _supplierPriceVat = value; }
        }

        [DataProperty("SUM_SUP")]
        public decimal SUPPLIER_SUM
        {
            get { return _supplierSum; }
            set { _supplierSum = value; }
        }

        [DataProperty("SVAT_SUP")]
        public decimal SUPPLIER_VAT_SUM
        {
            get { return _supplierVatSum; }
            set { _supplierVatSum = value; }
        }

        [DataProperty("SUM_SUP_VAT")]
        public decimal SUPPLIER_SUM_VAT
        {
            get { return _supplierSumVat; }
            set { _supplierSumVat = value; }
        }

        /// <summary>
        /// Backing field for RetailPriceChangeReason at the end of the class; unlike most fields
        /// here, its property has no DataProperty attribute.
        /// </summary>
        private string _retailPriceChangeReason;

        [DataProperty("ADPRICE_SAL")]
        public decimal RETAIL_ADPRICE
        {
            get { return _retailAdprice; }
            set { _retailAdprice = value; }
        }

        /// <summary>
        /// RETAIL_ADPRICE_PER_UNIT and FACT_ADPRICE carry no DataProperty attribute, unlike their
        /// neighbours. They hold only what code assigns to them.
        /// </summary>
        public decimal RETAIL_ADPRICE_PER_UNIT
        {
            get { return _retailAdpricePerUnit; }
            set { _retailAdpricePerUnit = value; }
        }

        [DataProperty("PRICE_SAL")]
        public decimal RETAIL_PRICE
        {
            get { return _retailPrice; }
            set { _retailPrice = value; }
        }

        [DataProperty("VAT_SAL")]
        public decimal RETAIL_VAT
        {
            get { return _retailVat; }
            set { _retailVat = value; }
        }

        /// <summary>
        /// The XML name PRICE differs from the column name PRICE_SAL_VAT. This property is the
        /// price SaveCalculated writes into its temporary table for each lot.
        /// </summary>
        [XmlProperty("PRICE"), DataProperty("PRICE_SAL_VAT")]
        public decimal RETAIL_PRICE_VAT
        {
            get { return _retailPriceVat; }
            set { _retailPriceVat = value; }
        }

        [DataProperty("SUM_SAL")]
        public decimal RETAIL_SUM
        {
            get { return _retailSum; }
            set { _retailSum = value; }
        }

        [DataProperty("SVAT_SAL")]
        public decimal RETAIL_VAT_SUM
        {
            get { return _retailVatSum; }
            set { _retailVatSum = value; }
        }

        [DataProperty("SUM_SAL_VAT")]
        public decimal RETAIL_SUM_VAT
        {
            get { return _retailSumVat; }
            set { _retailSumVat = value; }
        }

        public decimal FACT_ADPRICE
        {
            get { return _factAdprice; }
            set { _factAdprice = value; }
        }

        /// <summary>
        /// NUMERATOR and DENOMINATOR are plain ints that default to 0. Any code that divides by
        /// DENOMINATOR has to handle that case itself.
        /// </summary>
        [DataProperty("NUMERATOR")]
        public int NUMERATOR
        {
            get { return _numerator; }
            set { _numerator = value; }
        }

        [DataProperty("DENOMINATOR")]
        public int DENOMINATOR
        {
            get { return _denominator; }
            set { _denominator = value; }
        }

        [DataProperty("MAX_PRICE_SAL")]
        public decimal MAX_PRICE_SAL
        {
            get { return _maxPriceSal; }
            set { _maxPriceSal = value; }
        }

        #region данные для ассортиментного плана

        [DataProperty("ID_GOODS")]
        public long ID_GOODS
        {
            get { return _id_goods;  }
            set { _id_goods = value; }
        }

        [DataProperty("IMPORTANT")]
        public bool IMPORTANT
        {
            get { return _important; }
            set { _important = value; }
        }

        [DataProperty("ID_STORE")]
        public long ID_STORE
        {
            get { return _id_store; }
            set { _id_store = value; }
        }

        [DataProperty("ID_SUPPLIER")]
        public long ID_SUPPLIER
        {
            get { return _id_supplier; }
            set { _id_supplier = value; }
        }

        [DataProperty("ID_GOS_CONTRACT_GOODS")]
        public Guid ID_GOS_CONTRACT_GOODS
        {
            get { return _id_gos_contract_goods; }
            set { _id_gos_contract_goods = value; }
        }

        /// <summary>
        /// SaveCalculated uses this as the primary key of its temporary table. Two items with the
        /// same lot in one save therefore make the insert throw.
        /// </summary>
        [DataProperty("ID_LOT_GLOBAL"), XmlProperty("ID_LOT_GLOBAL")]
        public Guid ID_LOT_GLOBAL
        {
            get { return _id_lot_global; }
            set { _id_lot_global = value; }
        }

        /// <summary>
        /// The explicit interface members are visible only through an IAssortmentPlanPosition
        /// reference. They read the public ID_GOODS and AP_ properties, so setting those is how
        /// plan values reach plan code.
        /// </summary>
        long IAssortmentPlanPosition.IdGoods
        {
            get { return ID_GOODS; }
        }

        /// <summary>
        /// The plan price is AP_PRICE_SAL, not RETAIL_PRICE or RETAIL_PRICE_VAT. Changing the
        /// calculated retail price does not change what the plan sees.
        /// </summary>
        decimal IAssortmentPlanPosition.PRICE_SAL
        {
            get { return AP_PRICE_SAL; }
        }

        [DataProperty("AP_PRICE_SAL")]
        public decimal AP_PRICE_SAL { get; set; }
        [DataProperty("AP_MIN_ADPRICE")]
        public decimal AP_MIN_ADPRICE { get; set; }
        [DataProperty("AP_MAX_ADPRICE")]
        public decimal AP_MAX_ADPRICE { get; set; }

        /// <summary>
        /// Always 0, whatever RETAIL_ADPRICE holds.
        /// </summary>
        decimal IAssortmentPlanPosition.ADPRICE_SAL
        {
            get { return 0; }
        }

        decimal IAssortmentPlanPosition.MIN_ADPRICE
        {
            get { return AP_MIN_ADPRICE; }
        }

        decimal IAssortmentPlanPosition.MAX_ADPRICE
        {
            get { return AP_MAX_ADPRICE; }
        }

        #endregion данные для ассортиментного плана

        /// <summary>
        /// Free text with no DataProperty or XmlProperty attribute. It is null until code sets it.
        /// </summary>
        public string RetailPriceChangeReason
        {
            get { return _retailPriceChangeReason; }
            set { _retailPriceChangeReason = value; }
        }
    }
}
