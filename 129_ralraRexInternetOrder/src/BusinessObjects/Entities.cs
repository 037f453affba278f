/*
 * Models one line of an internet order as an editable, validatable record, and adds a few small
 * data carriers for request lines, lock errors, lot discounts and per-state counts.
 * INTERNET_ORDER_ITEM keeps its identifiers, quantities, prices, recipe details and a list of
 * marking items, and writes them into an XML node through ToXml. Each of its two Clone methods
 * gives the copy its own validator and its own marking list. Equality and hashing rest on
 * identifiers and a few values rather than on every field. The reserve and marking interfaces are
 * served by explicit members that map onto the public properties.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.InternetOrder.BusinessObjects
{
    public class INTERNET_ORDER_ITEM : ITableEditorItem, IBalanceOffBalance, IReserveDocItem, IKizEntity, ISimpleKizEntity, ICloneable<INTERNET_ORDER_ITEM>, System.ComponentModel.IDataErrorInfo, IValidatableItem
    {
        public INTERNET_ORDER_ITEM()
        {
            // Each instance owns its marking list, and ToXml walks it, so it must not be null.
            _kiz = new List<KizItem>();
            // The validator is bound to this exact instance; both Clone methods rebind it to the
            // copy so a clone never validates the original.
            _validator = new ItemValidator(this);
        }

        /// <summary>
        /// The same list object is handed out by Kiz, so callers who add to Kiz change what ToXml
        /// writes.
        /// </summary>
        private List<KizItem> _kiz;

        private Guid id_internet_order_item_global;
        private Guid id_internet_order_global;
        private Guid id_lot_global;
        private Int64 id_goods;
        private Decimal quantity;
        private String goods_name;
        private String lot_name;

        private Decimal reserve;
        /// <summary>
        /// Backs QUANTITY_REM and, through IReserveDocItem.ACCESSIBLE, the reserve logic's view of
        /// the available amount.
        /// </summary>
        private Decimal qty_rem;

        private Decimal price;
        private Decimal sum;
        private Decimal sum_discount;
        private Decimal price_discount;

        public String INTERNAL_BARCODE
        {
            get { return internal_barcode; }
            set { internal_barcode = value; }
        }



        public Decimal PRICE_DISCOUNT
        {
            get { return price_discount; }
            set { price_discount = value; }
        }

        public Decimal SUM_DISCOUNT
        {
            get { return sum_discount; }
            set { sum_discount = value; }
        }


        public Decimal SUM
        {
            get { return sum; }
            set { sum = value; }
        }

        public Decimal PRICE
        {
            get { return price; }
            set { price = value; }
        }
        private String internal_barcode;
        private String measure;
        private String producer;

        public Decimal QUANTITY_REM
        {
            get { return qty_rem; }
            set { qty_rem = value; }
        }

        public Decimal RESERVE
        {
            get { return reserve; }
            set { reserve = value; }
        }

        private Boolean off_balance;
        private String code;
        private Decimal sc_paid;
        private String income_source;

        private Int16? isg_request;

        /// <summary>
        /// ToXml widens this to Int64 when writing and leaves it out when null.
        /// </summary>
        public Int16? ISG_REQUEST
        {

            get { return isg_request; }
            set { isg_request = value; }
        }

        private DateTime? best_before_request;
        [TableField]
        public DateTime? BEST_BEFORE_REQUEST
        {

            get { return best_before_request; }
            set { best_before_request = value; }
        }

        private DateTime? best_before_goods;

        public DateTime? BEST_BEFORE_GOODS
        {

            get { return best_before_goods; }
            set { best_before_goods = value; }
        }

        

        /// <summary>
        /// Always writes both order identifiers, IS_KIZ and one KIZ node per marking. Every other
        /// value is written only when it carries data: a non-empty Guid, a positive ID_GOODS or
        /// quantity, a non-null nullable, or a non-blank string. For example, a line with QUANTITY
        /// 0 and no lot gets neither a QUANTITY nor an ID_LOT_GLOBAL node.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_INTERNET_ORDER_ITEM_GLOBAL", ID_INTERNET_ORDER_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_INTERNET_ORDER_GLOBAL", ID_INTERNET_ORDER_GLOBAL);
            if (ID_LOT_GLOBAL != System.Guid.Empty)
            {
                Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            }
            if (ID_GOODS > 0)
            {
                Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            }

            // Zero and negative quantities are both left out, so a reader cannot tell a zero
            // quantity from a missing one.
            if (QUANTITY > 0)
            {
                Utils.AddNode(root, "QUANTITY", QUANTITY);
            }
            if (QUANTITY_LOCK > 0)
            {
                Utils.AddNode(root, "QUANTITY_LOCK", QUANTITY_LOCK);
            }

            // IsNullOrWhiteSpace also drops a value made only of spaces, such as "  ".
            if (!String.IsNullOrWhiteSpace(INTERNAL_BARCODE))
            {
                Utils.AddNode(root, "INTERNAL_BARCODE", INTERNAL_BARCODE);
            }
            if (!String.IsNullOrWhiteSpace(INCOME_SOURCE))
            {
                Utils.AddNode(root, "INCOME_SOURCE", INCOME_SOURCE);
            }

            if (ISG_REQUEST != null)
            {
                Utils.AddNode(root, "ISG_REQUEST", (Int64)ISG_REQUEST);
            }

            if (BEST_BEFORE_REQUEST != null)
            {
                Utils.AddNode(root, "BEST_BEFORE_REQUEST", (DateTime)BEST_BEFORE_REQUEST);
            }
            if (BEST_BEFORE_GOODS != null)
            {
                Utils.AddNode(root, "BEST_BEFORE_GOODS", (DateTime)BEST_BEFORE_GOODS);
            }

            if (ID_INTERNET_ORDER_REQUEST_ITEM != null)
                Utils.AddNode(root, "ID_INTERNET_ORDER_REQUEST_ITEM", (Guid)ID_INTERNET_ORDER_REQUEST_ITEM);

            // The recipe strings use IsNullOrEmpty instead, so a value of "  " is still written
            // here, unlike the barcode and income source.
            if (!String.IsNullOrEmpty(RECIPE_SOURCE))
                Utils.AddNode(root, "RECIPE_SOURCE", RECIPE_SOURCE);

            if (!String.IsNullOrEmpty(RECIPE_NUMBER))
                Utils.AddNode(root, "RECIPE_NUMBER", RECIPE_NUMBER);

            if (!String.IsNullOrEmpty(RECIPE_TYPE))
                Utils.AddNode(root, "RECIPE_TYPE", RECIPE_TYPE);

            if (!String.IsNullOrEmpty(RECIPE_NAME))
                Utils.AddNode(root, "RECIPE_NAME", RECIPE_NAME);

            if (!String.IsNullOrEmpty(RECIPE_MNN))
                Utils.AddNode(root, "RECIPE_MNN", RECIPE_MNN);

            if (!String.IsNullOrEmpty(RECIPE_DOSAGE))
                Utils.AddNode(root, "RECIPE_DOSAGE", RECIPE_DOSAGE);

            if (RECIPE_PACKING != null)
                Utils.AddNode(root, "RECIPE_PACKING", (long)RECIPE_PACKING);

            if (RECIPE_BENEFIT_PRICE != null)
                Utils.AddNode(root, "RECIPE_BENEFIT_PRICE", (decimal)RECIPE_BENEFIT_PRICE);

            if (RECIPE_BENEFIT_AMOUNT != null)
                Utils.AddNode(root, "RECIPE_BENEFIT_AMOUNT", (decimal)RECIPE_BENEFIT_AMOUNT);

            if (RECIPE_BENEFIT_ID != null)
                Utils.AddNode(root, "RECIPE_BENEFIT_ID", (long)RECIPE_BENEFIT_ID);

            if (RECIPE_DATE != null)
                Utils.AddNode(root, "RECIPE_DATE", (DateTime)RECIPE_DATE);

            // IS_KIZ is written even when false. The markings follow in list order, each
            // serialised by KizItem.ToXml into its own child node returned by AddNode.
            Utils.AddNode(root, "IS_KIZ", IS_KIZ);
            foreach (var item in _kiz)
            {
                var base_gti = Utils.AddNode(root, "KIZ");
                item.ToXml(base_gti);
            }
        }

        [TableField]
        public bool IS_KIZ { get; set; }
        [TableField]
        public bool IS_KIZ_READY { get; set; }
        [TableField]
        public bool IS_KIZ_SSCC { get; set; }
        [TableField]
        public Int32 KIZ_NUMERATOR { get; set; }
        [TableField]
        public Int32 KIZ_DENOMINATOR { get; set; }
        [TableField]
        public String KIZ { get; set; }
        [TableField]
        public String KIZ_SGTIN { get; set; }
        public Decimal KIZ_REMAIN { get; set; }
        [TableField]
        public Guid ID_KIZ_GLOBAL { get; set; }
        [TableField]
        public Guid ID_KIZ_LOT_INPUT { get; set; }
        [TableField]
        public Int16? RETAIL_PRICE_IN_STOCKS { get; set; }

        /// <summary>
        /// Maps the marking interface's document-item id onto the line id, so setting it through
        /// the interface also changes the value Equals and GetHashCode use.
        /// </summary>
        System.Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get
            {
                return ID_INTERNET_ORDER_ITEM_GLOBAL;
            }
            set
            {
                ID_INTERNET_ORDER_ITEM_GLOBAL = value;
            }
        }

        /// <summary>
        /// After the copy, the clone gets a fresh validator and a new list holding the same KizItem
        /// objects. Adding or removing markings on the clone leaves the original's list alone, but
        /// changes made inside a shared KizItem show in both.
        /// </summary>
        INTERNET_ORDER_ITEM ICloneable<INTERNET_ORDER_ITEM>.Clone()
        {
            var item = Kz.Ext.MemberwiseCopy(this);
            item._validator = new ItemValidator(item);
            item._kiz = new List<KizItem>(this._kiz);
            return item;
        }

        /// <summary>
        /// Коллекция маркировок
        /// </summary>
        public IList<KizItem> Kiz
        {
            // Returns the live list, not a copy.
            get { return _kiz; }
        }


        public Guid ID_INTERNET_ORDER_ITEM_GLOBAL
        {
            get
            {
                return id_internet_order_item_global;
            }
            set
            {
                id_internet_order_item_global = value;
            }
        }
        public Guid ID_INTERNET_ORDER_GLOBAL
        {
            get
            {
                return id_internet_order_global;
            }
            set
            {
                id_internet_order_global = value;
            }
        }
        public Guid ID_LOT_GLOBAL
        {
            get
            {
                return id_lot_global;
            }
            set
            {
                id_lot_global = value;
            }
        }
        public Int64 ID_GOODS
        {
            get
            {
                return id_goods;
            }
            set
            {
                id_goods = value;
            }
        }
        public Decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }
        public String GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }
        public String LOT_NAME
        {
            get { return lot_name; }
            set { lot_name = value; }
        }
        public String PRODUCER_NAME
        {
            get { return producer; }
            set { producer = value; }
        }
        public String MEASURE
        {
            get { return measure; }
            set { measure = value; }
        }
        public Int32 NUMERATOR { get; set; }

        public Int32 DENOMINATOR { get; set; }

        /// <summary>
        /// With DENOMINATOR 0 this is just MEASURE. Otherwise NUMERATOR 1, DENOMINATOR 10 and
        /// MEASURE "pack" give "1/10 pack". NUMERATOR is not checked, so 0/10 is possible.
        /// </summary>
        public String MEASURE_EXT
        {
            get
            {
                if (DENOMINATOR == 0)
                {
                    return MEASURE;
                }
                else
                {
                    return String.Format("{0}/{1} {2}", NUMERATOR, DENOMINATOR, MEASURE);
                }
            }
        }

        public String CODE
        {
            get { return code; }
            set { code = value; }
        }

        public Decimal SC_PAID
        {
            get { return sc_paid; }
            set { sc_paid = value; }
        }

        public String INCOME_SOURCE
        {
            get { return income_source; }
            set { income_source = value; }
        }
        /// <summary>
        /// Kept beside INCOME_SOURCE for display only; ToXml never writes it.
        /// </summary>
        public String INCOME_SOURCE_DISPLAY { get; set; }

        [TableField]
        public Decimal QUANTITY_LOCK { get; set; }

        [TableField()]
        public Guid? ID_INTERNET_ORDER_REQUEST_ITEM { get; set; }

        [TableField()]
        public String RECIPE_SOURCE { get; set; }

        [TableField()]
        public String RECIPE_NUMBER { get; set; }

        [TableField()]
        public String RECIPE_TYPE { get; set; }

        [TableField()]
        public String RECIPE_NAME { get; set; }

        [TableField()]
        public String RECIPE_MNN { get; set; }

        [TableField()]
        public String RECIPE_DOSAGE { get; set; }

        [TableField()]
        public Int32? RECIPE_PACKING { get; set; }

        [TableField()]
        public Decimal? RECIPE_BENEFIT_PRICE { get; set; }

        [TableField()]
        public Decimal? RECIPE_BENEFIT_AMOUNT { get; set; }

        [TableField()]
        public Int64? RECIPE_BENEFIT_ID { get; set; }

        [TableField()]
        public DateTime? RECIPE_DATE { get; set; }

        [TableField()]
        public String STORAGE_PLACE { get; set; }

        public Boolean OFF_BALANCE
        {
            get { return off_balance; }
            set { off_balance = value; }
        }

        long id_lot;
        [TableField]
        public long ID_LOT
        {
            get
            {
                return id_lot;
            }
            set
            {
                id_lot = value;
            }
        }

        /// <summary>
        /// The setter goes through an int cast, so 2.7 is stored as 2 (truncated toward zero), and
        /// a value outside the Int32 range throws OverflowException.
        /// </summary>
        decimal IReserveDocItem.ACCESSIBLE
        {
            get
            {
                return QUANTITY_REM;
            }
            set
            {
                QUANTITY_REM = (int)value;
            }
        }

        /// <summary>
        /// The reserve interface reads the numeric ID_LOT, not ID_LOT_GLOBAL, and gives it no
        /// setter.
        /// </summary>
        long IReserveDocItem.ID_LOT
        {
            get { return ID_LOT; }
        }

        decimal IReserveDocItem.QUANTITY
        {
            get { return QUANTITY; }
        }

        /// <summary>
        /// Through this interface the line never reports a reserve document: the id is always
        /// Guid.Empty.
        /// </summary>
        Guid IReserveDocItem.IdReserveDoc
        {
            get { return Guid.Empty; }
        }

        /// <summary>
        /// Always null through the reserve interface, whatever the public ID_KIZ_GLOBAL property
        /// holds.
        /// </summary>
        Guid? IReserveDocItem.ID_KIZ_GLOBAL
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// Untyped copy: MemberwiseClone copies every field as it stands, then the copy gets its own
        /// validator and the marking list is replaced with a new list holding the same KizItem objects.
        /// </summary>
        public object Clone()
        {
            INTERNET_ORDER_ITEM item = (INTERNET_ORDER_ITEM)this.MemberwiseClone();
            item._validator = new ItemValidator(item);
            item._kiz = new List<KizItem>(this._kiz);
            return item;
        }

        /// <summary>
        /// Two lines are equal when line id, order id, lot, goods, quantity and SC_PAID all match.
        /// Price, sums, recipe data and markings play no part, so two lines differing only in PRICE
        /// are equal. The as-cast also accepts instances of derived types.
        /// </summary>
        public override bool Equals(object obj)
        {

            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            INTERNET_ORDER_ITEM other = obj as INTERNET_ORDER_ITEM;
            if (other == null)
                return false;

            return this.ID_INTERNET_ORDER_ITEM_GLOBAL == other.ID_INTERNET_ORDER_ITEM_GLOBAL
                   && this.ID_INTERNET_ORDER_GLOBAL == other.ID_INTERNET_ORDER_GLOBAL
                   && this.ID_LOT_GLOBAL == other.ID_LOT_GLOBAL
                   && this.ID_GOODS == other.ID_GOODS
                   && this.QUANTITY == other.QUANTITY
                   && this.SC_PAID == other.SC_PAID;
        }

        public override int GetHashCode()
        {
            // Hash uses only the line id, which Equals also requires to match, so equal lines always
            // share a hash, and editing QUANTITY or SC_PAID does not change it.
            return ID_INTERNET_ORDER_ITEM_GLOBAL.GetHashCode();
        }

        #region ITableEditorItem Members
        /// <summary>
        /// Only stored here; nothing in this class reads or invokes it.
        /// </summary>
        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }
        ValidationHandler _validationHandler;
        /// <summary>
        /// The raw goods name, which may be null.
        /// </summary>
        public string ItemText
        {
            get { return goods_name; }
        }
        ItemValidator _validator;
        public ItemValidator Validator
        {
            get { return _validator; }
        }
        /// <summary>
        /// Per-column error text comes straight from the validator created in the constructor or in
        /// Clone.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return Validator[columnName];
            }
        }

        /// <summary>
        /// Whole-item error text for IDataErrorInfo, also taken from the validator.
        /// </summary>
        public string Error
        {
            get { return Validator.Error; }
        }
        #endregion
    }

    /// <summary>
    /// Carries one line of an incoming order request; an order line can point back to it through
    /// ID_INTERNET_ORDER_REQUEST_ITEM. QUANTITY here is a whole Int32, while the order line uses
    /// Decimal.
    /// </summary>
    public class INTERNET_ORDER_REQUEST_ITEM
    {
        public Guid ID_INTERNET_ORDER_REQUEST_ITEM { get; set; }
        public String APCODE { get; set; }
        public String GOODS_NAME { get; set; }
        public String PRODUCER_NAME { get; set; }
        public Decimal PRICE { get; set; }

        public Int32 QUANTITY { get; set; }

        /// <summary>
        /// Held as a string, not a number, so no arithmetic can be done on it without parsing.
        /// </summary>
        public string QUANTITY_REM_SUM { get; set; }
        public Decimal SC_PAID { get; set; }
        public String INCOME_SOURCE { get; set; }
        public String INCOME_SOURCE_DISPLAY { get; set; }
        public Int64 ID_GOODS { get; set; }

        public Int16? ISG { get; set; }

        public DateTime? BEST_BEFORE { get; set; }

        public Int16? RETAIL_PRICE_IN_STOCKS { get; set; }

        public String RECIPE_SOURCE { get; set; }
        /// <summary>
        /// The _DISPLAY properties sit beside their coded counterparts RECIPE_SOURCE and
        /// RECIPE_TYPE.
        /// </summary>
        public String RECIPE_SOURCE_DISPLAY { get; set; }
        public String RECIPE_NUMBER { get; set; }
        public String RECIPE_TYPE { get; set; }
        public String RECIPE_TYPE_DISPLAY { get; set; }
        public String RECIPE_NAME { get; set; }
        public String RECIPE_MNN { get; set; }
        public String RECIPE_DOSAGE { get; set; }
        public Int32? RECIPE_PACKING { get; set; }
        public Decimal? RECIPE_BENEFIT_PRICE { get; set; }
        public Decimal? RECIPE_BENEFIT_AMOUNT { get; set; }
        public Int64? RECIPE_BENEFIT_ID { get; set; }
        public DateTime? RECIPE_DATE { get; set; }
        public string SERVICE_CODE { get; set; }
        public Guid ID_SERVICE { get; set; }
    }

    /// <summary>
    /// Reports one request line that could not be locked: the goods, the request and order ids, the
    /// requested quantity and optional price and best-before date, plus ERROR_MSG with the reason
    /// text.
    /// </summary>
    public class INTERNET_REQUESTE_LOCK_ERROR
    {
        public Int64 ID_GOODS { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        public string NAME { get; set; }
        public Guid ID_INTERNET_ORDER_REQUEST_ITEM { get; set; }
        public Guid ID_INTERNET_ORDER_GLOBAL { get; set; }
        public String APCODE { get; set; }
        public Decimal QUANTITY { get; set; }
        public Decimal? PRICE { get; set; }
        public DateTime? BEST_BEFORE { get; set; }
        public String ERROR_MSG { get; set; }

    }

    /// <summary>
    /// Groups four decimal amounts for one lot: the internet discount, the paid amount, the lot's
    /// own price and the internet price.
    /// </summary>
    public class LotInternetOrderDiscount
    {
        public Decimal InternetDiscount { get; set; }
        public Decimal ScPaid { get; set; }
        public Decimal LotPrice { get; set; }
        public Decimal InternetPrice { get; set; }

    };
    /// <summary>
    /// Pairs a document state text with a count of documents in that state.
    /// </summary>
    public class StateStatistic
    {
        public int QUANTITY_BY_DOCUMENT_STATE { get; set; }

        public String DOCUMENT_STATE { get; set; }
    };
}
