/*
 * Represents one line of an outgoing bill: the goods, lot, quantity and sale price, plus
 * descriptive lot data and a block of pricing fields. Explicit interface members expose these
 * values to pricing, contracts and reservation code and map onto the sale fields, so writing
 * IPricingItem.RETAIL_PRICE_VAT changes PRICE_SAL directly. The quantity and price conversions
 * apply LOT_NUMERATOR and LOT_DENOMINATOR only when ID_LOT_GLOBAL is set. Error queries go to an
 * ItemValidator created for this instance. ToXml writes just the ids and the quantity, VAT and
 * price.
 */
using System;
using System.Data.SqlTypes;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;
using System.Xml;
using System.ComponentModel;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx;

namespace ralraRex.InvoiceOut.Bill.New.BusinessObject
{
    public class BILL_ITEM : ITableEditorItem
        , IPricingItem
        , ICloneable
        , IValidatableItem
        , IDataErrorInfo
        , IContractsGoodsDocItem
        , IReserveDocItem
        , IBalanceOffBalance
    {
        #region Fields

        /// <summary>
        /// Assigned a new Guid in the constructor, so even a fresh line has an id that ToXml
        /// writes.
        /// </summary>
        private Guid id_bill_item_global;
        private Guid id_lot_global;
        private long id_lot;
        private long id_goods;
        private decimal quantity;
        private decimal vat_sal;
        private decimal pvat_sal;
        private decimal price_sal;
        private Guid id_contracts_goods_global;
        private bool important;

        private string goods;
        private string producer;
        private long id_supplier;
        private string supplier;
        private string series;
        private DateTime best_before;
        private long id_store;
        private decimal remain;
        private string scaling_ratio;

        /// <summary>
        /// Lot values held on the line; lot_numerator and lot_denominator drive the scaling
        /// conversions and both NUMERATOR/DENOMINATOR views.
        /// </summary>
        private decimal lot_vat_sal;
        private decimal lot_price_sal;
        private decimal lot_adprice_sal;
        private int lot_numerator;
        private int lot_denominator;
        private DateTime lot_doc_date;
        private bool off_balance;
        private string goods_code;
        #endregion

        #region Properties

        public Guid ID_BILL_ITEM_GLOBAL
        {
            get { return id_bill_item_global; }
            set { id_bill_item_global = value; }
        }

        public Guid ID_LOT_GLOBAL
        {
            get { return id_lot_global; }
            set { id_lot_global = value; }
        }

        public long ID_LOT
        {
            get { return id_lot; }
            set { id_lot = value; }
        }

        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        /// <summary>
        /// QUANTITY, PRICE_SAL and GOODS carry ContractsDocItem attributes that name the contracts
        /// field each one supplies.
        /// </summary>
        [ContractsDocItem(ContractsDocItemField.Quantity)]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public decimal VAT_SAL
        {
            get { return vat_sal; }
            set { vat_sal = value; }
        }

        public decimal PVAT_SAL
        {
            get { return pvat_sal; }
            set { pvat_sal = value; }
        }

        [ContractsDocItem(ContractsDocItemField.Price)]
        public decimal PRICE_SAL
        {
            get { return price_sal; }
            set { price_sal = value; }
        }

        public Guid ID_CONTRACTS_GOODS_GLOBAL
        {
            get { return id_contracts_goods_global; }
            set { id_contracts_goods_global = value; }
        }

        public bool IMPORTANT
        {
            get { return important; }
            set { important = value; }	
        }

        [ContractsDocItem(ContractsDocItemField.Name)]
        public string GOODS
        {
            get { return goods; }
            set { goods = value; }
        }

        public string PRODUCER
        {
            get { return producer; }
            set { producer = value; }
        }

        public long ID_SUPPLIER
        {
            get { return id_supplier; }
            set { id_supplier = value; }
        }

        public string SUPPLIER
        {
            get { return supplier; }
            set { supplier = value; }
        }

        public string SERIES
        {
            get { return series; }
            set { series = value; }
        }

        public DateTime BEST_BEFORE
        {
            get { return best_before; }
            set { best_before = value; }
        }

        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        /// <summary>
        /// Остаток искомой партии
        /// </summary>
        [EqualityIgnoreAttribute]
        public decimal REMAIN
        {
            get { return remain; }
            set { remain = value; }
        }

        public string SCALING_RATIO
        {
            get { return scaling_ratio; }
            set { scaling_ratio = value; }
        }

        public decimal LOT_VAT_SAL
        {
            get { return lot_vat_sal; }
            set { lot_vat_sal = value; }
        }

        public decimal LOT_PRICE_SAL
        {
            get { return lot_price_sal; }
            set { lot_price_sal = value; }
        }

        public decimal LOT_ADPRICE_SAL
        {
            get { return lot_adprice_sal; }
            set { lot_adprice_sal = value; }
        }

        public int LOT_NUMERATOR
        {
            get { return lot_numerator; }
            set { lot_numerator = value; }
        }

        public int LOT_DENOMINATOR
        {
            get { return lot_denominator; }
            set { lot_denominator = value; }
        }

        public DateTime LOT_DOC_DATE
        {
            get { return lot_doc_date; }
            set { lot_doc_date = value; }
        }

        /// <summary>
        /// Приводит цену расходной накладной по товару к расфасовке
        /// </summary>
        public decimal PriceSalUnit
        {
            // Treats price_sal as the price per scaling and converts it through GetPriceSalUnit,
            // so the result is always rounded to two places.
            get { return GetPriceSalUnit(price_sal); }
        }

        /// <summary>
        /// Приводит количество расходной накладной по товару к расфасовке
        /// </summary>
        public decimal QuantityUnit
        {
            // Converts the stored quantity through GetQuantityUnit; with no lot it is the quantity
            // unchanged.
            get { return GetQuantityUnit(quantity); }
        }

        /// <summary>
        /// Inverse of GetQuantityUnit. With a lot where LOT_NUMERATOR is 1 and LOT_DENOMINATOR is
        /// 10, 0.3 gives 0.3 * 10 / 1 = 3. No clamping applies here, so a set lot with
        /// LOT_NUMERATOR 0 makes the decimal division throw DivideByZeroException.
        /// </summary>
        public decimal GetQuantityScaling(decimal quantityUnit)
        {
            if (ID_LOT_GLOBAL != Guid.Empty)
            {
                return quantityUnit * LOT_DENOMINATOR / LOT_NUMERATOR;
            }
            else return quantityUnit;                       
        }

        /// <summary>
        /// With the same 1/10 lot, 3 becomes 3 * 1 / 10 = 0.3. Without a lot the value passes
        /// through unrounded, unlike the price conversions below.
        /// </summary>
        public decimal GetQuantityUnit(decimal quantityScaling)
        {
            if (ID_LOT_GLOBAL != Guid.Empty)
            {
                return quantityScaling * LOT_NUMERATOR / LOT_DENOMINATOR;
            }
            else return quantityScaling;
        }

        /// <summary>
        /// Converts a unit price to a price per scaling, rounded to two decimals with
        /// SqlDecimal.Round. With a 1/10 lot, 450.00 becomes 450 * 1 / 10 = 45.00. Without a lot
        /// only the rounding applies, so 12.3456 becomes 12.35.
        /// </summary>
        public decimal GetPriceSalScaling(decimal priceSalUnit)
        {
            if (ID_LOT_GLOBAL != Guid.Empty)
            {
                return SqlDecimal.Round((SqlDecimal) (priceSalUnit * LOT_NUMERATOR / LOT_DENOMINATOR), 2).Value;
            }
            else return SqlDecimal.Round((SqlDecimal)priceSalUnit, 2).Value;
        }

        /// <summary>
        /// Reverse direction: with the 1/10 lot, 45.00 becomes 45 * 10 / 1 = 450.00. Each call
        /// rounds, so a round trip can drift. With LOT_NUMERATOR 3 and LOT_DENOMINATOR 1, 10.00
        /// gives 3.33 here, and GetPriceSalScaling(3.33) gives 9.99.
        /// </summary>
        public decimal GetPriceSalUnit(decimal priceSalScaling)
        {
            if (ID_LOT_GLOBAL != Guid.Empty)
            {
                return SqlDecimal.Round((SqlDecimal) (priceSalScaling * LOT_DENOMINATOR / LOT_NUMERATOR), 2).Value;
            }
            else return SqlDecimal.Round((SqlDecimal) priceSalScaling, 2).Value;
        }
        #endregion

        #region Methods Xml

        /// <summary>
        /// Writes only the keys and the three sale values. QUANTITY, VAT_SAL and PRICE_SAL are
        /// added even when zero, while the Guid and id fields are skipped when unset. Descriptive,
        /// lot and pricing fields are not serialized.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            if (id_bill_item_global != Guid.Empty)
            {
                Utils.AddNode(root, "ID_BILL_ITEM_GLOBAL", id_bill_item_global);
            }
            if (id_lot_global != Guid.Empty)
            {
                Utils.AddNode(root, "ID_LOT_GLOBAL", id_lot_global);
            }
            if (id_goods > 0)
            {
                Utils.AddNode(root, "ID_GOODS", id_goods);
            }
            if (id_contracts_goods_global != Guid.Empty)
            {
                Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", id_contracts_goods_global);
            }
            Utils.AddNode(root, "QUANTITY", quantity);
            Utils.AddNode(root, "VAT_SAL", vat_sal);
            Utils.AddNode(root, "PRICE_SAL", price_sal);
        }

        #endregion Methods Xml

        #region IPricingItem Members

        /// <summary>
        /// Pricing views: QUANTITY, RETAIL_VAT and RETAIL_PRICE_VAT read and write QUANTITY,
        /// VAT_SAL and PRICE_SAL, so values set through IPricingItem land in the sale fields that
        /// ToXml sends.
        /// </summary>
        decimal IPricingItem.QUANTITY
        {
            get
            {
                return QUANTITY;
            }
            set
            {
                QUANTITY = value;
            }
        }

        decimal IPricingItem.RETAIL_VAT
        {
            get
            {
                return VAT_SAL;
            }
            set
            {
                VAT_SAL = value;
            }
        }

        decimal IPricingItem.RETAIL_PRICE_VAT
        {
            get
            {
                return PRICE_SAL;
            }
            set
            {
                PRICE_SAL = value;
            }
        }

        

        /// <summary>
        /// These pricing values are plain storage. None is derived from other fields or written by
        /// ToXml, and CopyTo carries every one of them.
        /// </summary>
        decimal retail_price;

        public decimal RETAIL_PRICE
        {
            get { return retail_price; }
            set { retail_price = value; }
        }

        decimal supplier_price;

        public decimal SUPPLIER_PRICE
        {
            get { return supplier_price; }
            set { supplier_price = value; }
        }


        decimal supplier_vat;

        public decimal SUPPLIER_VAT
        {
            get { return supplier_vat; }
            set { supplier_vat = value; }
        }

        decimal supplier_price_vat;

        public decimal SUPPLIER_PRICE_VAT
        {
            get { return supplier_price_vat; }
            set { supplier_price_vat = value; }
        }

        decimal producer_price;

        /// <summary>
        /// Цена завода-изготовителя
        /// </summary>
        public decimal PRODUCER_PRICE
        {
            get { return producer_price; }
            set { producer_price = value; }
        }

        /// <summary>
        /// Clamped to at least 1 for pricing, so a line with no lot or a zero lot value yields 1.
        /// Contrast IContractsGoodsDocItem.NUMERATOR, which passes the raw lot value through
        /// whenever ID_LOT_GLOBAL is set.
        /// </summary>
        int IPricingItem.NUMERATOR
        {
            get 
            {
                return LOT_NUMERATOR >= 1 ? LOT_NUMERATOR : 1;
            }
        }

        int IPricingItem.DENOMINATOR
        {
            get 
            {
                return LOT_DENOMINATOR >= 1 ? LOT_DENOMINATOR : 1;
            }
        }

        public decimal SUPPLIER_VAT_PER_UNIT { get; set; }

        public decimal REGISTER_PRICE { get; set; }

        public decimal MAX_PRICE_SAL { get; set; }

        public decimal VAT { get; set; }

        public decimal SUPPLIER_ADPRICE { get; set; }

        public decimal SUPPLIER_VAT_SUM { get; set; }

        public decimal SUPPLIER_SUM { get; set; }

        public decimal SUPPLIER_SUM_VAT { get; set; }

        public decimal RETAIL_ADPRICE_PER_UNIT { get; set; }

        public decimal RETAIL_ADPRICE { get; set; }

        public decimal RETAIL_SUM { get; set; }

        public decimal RETAIL_VAT_SUM { get; set; }

        public decimal RETAIL_SUM_VAT { get; set; }

        public decimal FACT_ADPRICE { get; set; }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds the copy through the constructor, which creates a new Guid and validator. CopyTo
        /// then overwrites the Guid, so the clone has the same ID_BILL_ITEM_GLOBAL while its
        /// validator stays bound to the clone.
        /// </summary>
        public object Clone()
        {
            BILL_ITEM newItem = new BILL_ITEM();

            CopyTo(newItem);

            return newItem;
        }

        /// <summary>
        /// Copies field by field into an existing item. off_balance, gos_contract_name, IS_WEIGHT,
        /// BOX_PACKING_NUMBER, RetailPriceChangeReason and the validation handler are not copied
        /// and keep the target's values. A new field must be added here to carry through Clone.
        /// </summary>
        public void CopyTo(BILL_ITEM item)
        {
            item.id_bill_item_global = this.id_bill_item_global;
            item.id_lot_global = this.id_lot_global;
            item.id_lot = this.id_lot;
            item.id_goods = this.id_goods;
            item.id_contracts_goods_global = this.id_contracts_goods_global;
            item.quantity = this.quantity;
            item.vat_sal = this.vat_sal;
            item.pvat_sal = this.pvat_sal;
            item.price_sal = this.price_sal;
            item.important = this.important;

            item.goods = this.goods;
            item.producer = this.producer;
            item.id_supplier = this.id_supplier;
            item.supplier = this.supplier;
            item.series = this.series;
            item.best_before = this.best_before;
            item.id_store = id_store;
            item.remain = this.remain;
            item.scaling_ratio = this.scaling_ratio;
            item.lot_vat_sal = this.lot_vat_sal;
            item.lot_price_sal = this.lot_price_sal;
            item.lot_adprice_sal = this.lot_adprice_sal;
            item.lot_numerator = this.lot_numerator;
            item.lot_denominator = this.lot_denominator;
            item.lot_doc_date = this.lot_doc_date;
            item.retail_price = this.retail_price;
            item.supplier_price = this.supplier_price;
            item.supplier_vat = this.supplier_vat;
            item.supplier_price_vat = this.supplier_price_vat;
            item.producer_price = this.producer_price;
            item.REGISTER_PRICE = this.REGISTER_PRICE;
            item.MAX_PRICE_SAL = this.MAX_PRICE_SAL;
            item.SUPPLIER_VAT_PER_UNIT = this.SUPPLIER_VAT_PER_UNIT;
            item.VAT = this.VAT;
            item.SUPPLIER_ADPRICE = this.SUPPLIER_ADPRICE;
            item.SUPPLIER_VAT_SUM = this.SUPPLIER_VAT_SUM;
            item.SUPPLIER_SUM = this.SUPPLIER_SUM;
            item.SUPPLIER_SUM_VAT = this.SUPPLIER_SUM_VAT;
            item.RETAIL_ADPRICE_PER_UNIT = this.RETAIL_ADPRICE_PER_UNIT;
            item.RETAIL_ADPRICE = this.RETAIL_ADPRICE;
            item.RETAIL_SUM = this.RETAIL_SUM;
            item.RETAIL_VAT_SUM = this.RETAIL_VAT_SUM;
            item.RETAIL_SUM_VAT = this.RETAIL_SUM_VAT;
            item.FACT_ADPRICE = this.FACT_ADPRICE;
            item.ID_GOS_CONTRACT_GOODS = this.ID_GOS_CONTRACT_GOODS;
            item.GOODS_CODE = this.GOODS_CODE;
            item.IS_KIZ = this.IS_KIZ;
        }

        #endregion ICloneable Members

        #region Constructers

        /// <summary>
        /// Each new line gets its own id and an ItemValidator over this instance.
        /// </summary>
        public BILL_ITEM()
        {
            id_bill_item_global = Guid.NewGuid();
            objectValidator = new ItemValidator(this);
        }

        #endregion

        #region Validation

        /// <summary>
        /// The handler is only stored and returned here; nothing in this class invokes it.
        /// </summary>
        ValidationHandler IValidatableItem.ValidationHandler
        {
            get
            {
                return handler;
            }
            set
            {
                handler = value;
            }
        }

        /// <summary>
        /// Per-column errors and the overall Error both come from objectValidator, so error display
        /// through IDataErrorInfo follows ItemValidator's rules.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                return objectValidator[columnName];
            }
        }

        string IValidatableItem.ItemText
        {
            get
            {
                return GOODS;
            }
        }

        ItemValidator objectValidator;

        public ItemValidator Validator
        {
            get
            {
                return objectValidator;
            }
        }

        string IDataErrorInfo.Error
        {
            get
            {
                return objectValidator.Error;
            }
        }

        private ValidationHandler handler;

        #endregion

        #region IContractsGoodsDocItem Members

        Guid IContractsGoodsDocItem.ID_CONTRACTS_GOODS_GLOBAL
        {
            get { return ID_CONTRACTS_GOODS_GLOBAL; }
        }

        decimal IContractsGoodsDocItem.QUANTITY
        {
            get { return QUANTITY; }
        }

        /// <summary>
        /// Uses the lot's values only when ID_LOT_GLOBAL is set, and 1 otherwise. Unlike the
        /// pricing view, a set lot with a zero value is passed through as 0.
        /// </summary>
        int IContractsGoodsDocItem.NUMERATOR
        {
            get
            {
                if (ID_LOT_GLOBAL != Guid.Empty)
                {
                    return LOT_NUMERATOR;
                }
                else return 1;
            }
        }

        int IContractsGoodsDocItem.DENOMINATOR
        {
            get
            {
                if (ID_LOT_GLOBAL != Guid.Empty)
                {
                    return LOT_DENOMINATOR;
                }
                else return 1;
            }
        }


        long IContractsGoodsDocItem.ID_GOODS
        {
            get { return ID_GOODS; }
        }

        string IContractsGoodsDocItem.GOODS_NAME
        {
            get { return GOODS; }
        }

        decimal IContractsGoodsDocItem.PRICE
        {
            get { return PRICE_SAL; }
        }

        /// <summary>
        /// Copied by CopyTo, whereas gos_contract_name below is not.
        /// </summary>
        private Guid id_gos_contract_goods;
        
        public Guid ID_GOS_CONTRACT_GOODS
        {
            get { return id_gos_contract_goods; }
            set { id_gos_contract_goods = value; }
        }

        private string gos_contract_name;

        public string GOS_CONTRACT_NAME
        {
            get { return gos_contract_name; }
            set { gos_contract_name = value; }
        }
        #endregion

        #region IContractsGoodsDocItem Members

        /// <summary>
        /// Links the line to a contract goods row, or clears the link to Guid.Empty when given
        /// null; ToXml then omits ID_CONTRACTS_GOODS_GLOBAL.
        /// </summary>
        void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS item)
        {
            id_contracts_goods_global = (item == null) ? Guid.Empty : item.ID_CONTRACTS_GOODS_GLOBAL;
        }

        #endregion

        #region IReserveDocItem Members

        /// <summary>
        /// Reservation code reads and writes the available amount through REMAIN, so setting
        /// ACCESSIBLE overwrites REMAIN.
        /// </summary>
        decimal IReserveDocItem.ACCESSIBLE
        {
            get
            {
                return REMAIN;
            }
            set
            {
                REMAIN = value;
            }
        }

        long IReserveDocItem.ID_LOT
        {
            get { return ID_LOT; }
        }

        decimal IReserveDocItem.QUANTITY
        {
            get { return QUANTITY; }
        }

        /// <summary>
        /// Lines report no reserve document id of their own, and ID_KIZ_GLOBAL is always null. The
        /// document id comes from BILL's IReserveDoc.IdDocGlobal.
        /// </summary>
        Guid IReserveDocItem.IdReserveDoc
        {
            get { return Guid.Empty; }
        }

        Guid? IReserveDocItem.ID_KIZ_GLOBAL
        {
            get { return null; }
        }

        #endregion

        #region IBalanceOffBalance Members

        public bool OFF_BALANCE
        {
            get
            {
                return off_balance;
            }
            set
            {
                off_balance = value;
            }
        }
        public string GOODS_CODE
        {
            get
            {
                return goods_code;
            }
            set
            {
                goods_code = value;
            }
        }

        #endregion



        public bool IS_WEIGHT { get; set; }
        public string BOX_PACKING_NUMBER { get; set; }

        public string RetailPriceChangeReason { get; set; }

        /// <summary>
        /// Copied by CopyTo; the other three auto-properties above are not.
        /// </summary>
        public bool IS_KIZ { get; set; }
    }
}
