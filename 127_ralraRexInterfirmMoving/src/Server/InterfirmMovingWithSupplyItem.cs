/*
 * Defines two server-side data classes for an interfirm moving document: a line item and a refusal
 * act. The line item holds quantity, source and target lots, supplier and retail sums, and
 * marking-code (KIZ) data. The refusal act holds a header and a list of act items. Each class
 * writes itself into XML by appending named child nodes under a caller-supplied root through
 * Utils.AddNode; the act writes its header and then has each item write into its own "ITEM" node.
 * The line item creates its own ItemValidator at construction, and its IDataErrorInfo members
 * forward to that validator. Its IReserveDocItem members map reservation queries onto its own
 * quantity, source lot and allowed-quantity fields.
 */
using Utils = ralraRex.MetaData.Core.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Common.ComponentModel;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Kiz.Extensions.Bases;
using System.Collections;
using ralraRex.CommonEx;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Line item of an interfirm moving. Validation goes through the validator built in the
    /// constructor, reservation through the IReserveDocItem members, and marking codes through the
    /// KIZ properties and the _kiz list.
    /// </summary>
    public class INTERFIRM_MOVING_ITEM : ITableEditorItem, IValidatableItem, IDataErrorInfo, IReserveDocItem, IBalanceOffBalance, IKizEntity, ISimpleKizEntity, ICloneable<INTERFIRM_MOVING_ITEM>
    {
        /// <summary>
        /// Marking-code entries for this line. The constructor creates the list and the explicit
        /// Clone replaces it, so it is non-null on any instance built through either. ToXml, Kiz
        /// and KIZ_QUANTITY read it without a null check.
        /// </summary>
        private List<KizItem> _kiz;

        /// <summary>
        /// Initialised per instance, so every newly constructed item starts with its own non-empty
        /// global id until a setter or loader overwrites it.
        /// </summary>
        private Guid id_interfirm_moving_item_global = Guid.NewGuid();
        
        private long id_interfirm_moving_item;
        private Guid id_interfirm_moving_global;
        private decimal quantity;
        private long id_lot_from;
        private long id_lot_to;
        private decimal sum_supplier;
        private decimal svat_supplier;
        private decimal sum_retail;
        private decimal vat_retail;
        private long id_goods;
        private string goods_name;
        private string producerName;
        private string lotFromName;
        private string lotToName;
        private string scaling_ratio_name;
        private long id_store_from;
        private DateTime lot_doc_date;
        private decimal quantity_res;
        private bool off_balance;
        private decimal _isg;
        private decimal price_supplier;
        private int vat_percent_supplier;
        private int vat_percent_retail;
        private string series_number;
        private DateTime best_before;
        private string invoice_source;
        /// <summary>
        /// Bound to a specific item instance; the explicit Clone rebinds it to the copy so that
        /// errors are read from the copy's values.
        /// </summary>
        private ItemValidator objectValidator;
        /// <summary>
        /// Only stored and returned through IValidatableItem.ValidationHandler; nothing in this
        /// class invokes it.
        /// </summary>
        private ValidationHandler handler;

        /// <summary>
        /// Has no TableField attribute, unlike most neighbouring properties.
        /// </summary>
        public long ID_STORE_FROM
        {
            get { return id_store_from; }
            set { id_store_from = value; }
        }

        public decimal ISG
        {
            get { return _isg; }
            set { _isg = value; }
        }

        /// <summary>
        /// Writes a fixed subset of the item's fields as child nodes of root; names, dates,
        /// per-unit values and several KIZ flags are not written. PVAT_RETAIL here yields the
        /// per-unit retail price, because that property reads the same field as
        /// PVAT_RETAIL_PER_UNIT.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_ITEM", ID_INTERFIRM_MOVING_ITEM);
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_ITEM_GLOBAL", ID_INTERFIRM_MOVING_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_GLOBAL", ID_INTERFIRM_MOVING_GLOBAL);
            Utils.AddNode(root, "QUANTITY", QUANTITY);
            Utils.AddNode(root, "ID_LOT_FROM", ID_LOT_FROM);
            Utils.AddNode(root, "ID_LOT_TO", ID_LOT_TO);
            Utils.AddNode(root, "SUM_SUPPLIER", SUM_SUPPLIER);
            Utils.AddNode(root, "SVAT_SUPPLIER", SVAT_SUPPLIER);
            Utils.AddNode(root, "PVAT_RETAIL", PVAT_RETAIL);
            Utils.AddNode(root, "VAT_RETAIL", VAT_RETAIL);
            Utils.AddNode(root, "IS_WEIGHT", IS_WEIGHT);
            Utils.AddNode(root, "KIZ", KIZ);
            Utils.AddNode(root, "IS_KIZ", IS_KIZ);
            
            // The global KIZ id node is added only when an id is set, so an item without one
            // produces no ID_KIZ_GLOBAL element at all.
            if (ID_KIZ_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_KIZ_GLOBAL", ID_KIZ_GLOBAL);
            }
            
            // One ITEM_KIZ_LIST node per entry, each filled by the entry's own ToXml; an empty
            // list adds no such nodes.
            foreach (var item in _kiz)
            {
                var itemNode = Utils.AddNode(root, "ITEM_KIZ_LIST");
                item.ToXml(itemNode);
            }
        }
        #region ITableEditorItem Members
        [TableField]
        public long ID_INTERFIRM_MOVING_ITEM
        {
            get { return id_interfirm_moving_item; }
            set { id_interfirm_moving_item = value; }
        }
        
        [TableField]
        public Guid ID_INTERFIRM_MOVING_ITEM_GLOBAL
        {
            get { return id_interfirm_moving_item_global; }
            set { id_interfirm_moving_item_global = value; }
        }
        
        [TableField]
        public Guid ID_INTERFIRM_MOVING_GLOBAL
        {
            get { return id_interfirm_moving_global; }
            set { id_interfirm_moving_global = value; }
        }

        /// <summary>
        /// Also reported to reservation logic as IReserveDocItem.QUANTITY.
        /// </summary>
        [TableField]
        [SearchableProperty("Количество")]
        [DisplayNameEx( "Количество")]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Reported to reservation logic as IReserveDocItem.ID_LOT, so reservation is made against
        /// the source lot, not the target lot.
        /// </summary>
        [TableField]
        [SearchableProperty("Партия исх.")]
        [DisplayNameEx( "Партия исх.")]
        public long ID_LOT_FROM
        {
            get { return id_lot_from; }
            set { id_lot_from = value; }
        }
        
        [TableField]
        [SearchableProperty("Партия вх.")]
        [DisplayNameEx( "Партия вх.")]
        public long ID_LOT_TO
        {
            get { return id_lot_to; }
            set { id_lot_to = value; }
        }

        [SearchableProperty("Сумма поставщика с НДС")]
        [TableField]
        [DisplayNameEx( "Сумма поставщика с НДС")]
        public decimal SUM_SUPPLIER
        {
            get { return sum_supplier; }
            set { sum_supplier = value; }
        }

        [TableField]
        [SearchableProperty("Сумма НДС поставщика")]
        [DisplayNameEx( "Сумма НДС поставщика")]
        public decimal SVAT_SUPPLIER
        {
            get { return svat_supplier; }
            set { svat_supplier = value; }
        }

        /// <summary>
        /// Derived, not stored and not marked as a table field. For example, SUM_SUPPLIER 120 and
        /// SVAT_SUPPLIER 20 give 100.
        /// </summary>
        public decimal SUM_SUPPLIER_WO_VAT
        {
            get
            {
                return sum_supplier - svat_supplier;
            }
        }
        
        /// <summary>
        /// Alias of PVAT_RETAIL_PER_UNIT: both read and write fPVatRetailPerUnit, so setting one
        /// changes the other. It holds a per-unit price even though sibling fields such as
        /// VAT_RETAIL are sums.
        /// </summary>
        [SearchableProperty("Цена розничная с НДС")]
        [TableField]
        [DisplayNameEx( "Цена розничная с НДС")]
        public decimal PVAT_RETAIL
        {
            get { return PVAT_RETAIL_PER_UNIT;}
            set { PVAT_RETAIL_PER_UNIT = value; }
        }

        [SearchableProperty("Сумма НДС розничный")]
        [TableField]
        [DisplayNameEx( "Сумма НДС розничный")]
        public decimal VAT_RETAIL
        {
            get { return vat_retail; }
            set { vat_retail = value; }
        }


        [TableField]
        public long ID_GOODS
        {
            get { return id_goods; }
            set { id_goods = value; }
        }

        [DisplayNameEx("Товар")]
        [TableField]
        [SearchableProperty("Товар")]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        [TableField]
        [SearchableProperty("Производитель")]
        [DisplayNameEx( "Производитель")]
        public string PRODUCER_NAME
        {
            get { return producerName; }
            set { producerName = value; }
        }

        [SearchableProperty("Партия")]
        [TableField]
        [DisplayNameEx( "Партия")]
        public string LOT_FROM_NAME
        {
            get { return lotFromName; }
            set { lotFromName = value; } 
        }

        [TableField]
        [SearchableProperty("Партия сформированная")]
        [DisplayNameEx( "Партия сформированная")]
        public string LOT_TO_NAME
        {
            get { return lotToName; }
            set { lotToName = value; } 
        }
        [SearchableProperty("Ед. изм.")]
        [TableField]
        [DisplayNameEx( "Ед. изм.")]
        public string SCALING_RATIO_NAME
        {
            get { return scaling_ratio_name; }
            set { scaling_ratio_name = value; }
        }
        /// <summary>
        /// Excluded from equality through EqualityIgnore. It is also what
        /// IReserveDocItem.ACCESSIBLE reads and writes, so reservation code updates it directly.
        /// </summary>
        [EqualityIgnore]
        [TableField]
        public decimal MAX_ALLOWED_QUANTITY
        {
            get { return fMaxAllowedQuantity; }
            set { fMaxAllowedQuantity = value; }
        }
        [TableField]
        public decimal QUANTITY_RES
        {
            get { return quantity_res; }
            set { quantity_res = value; }
        }
        [TableField]
        public decimal PVAT_RETAIL_PER_UNIT
        {
            get { return fPVatRetailPerUnit; }
            set { fPVatRetailPerUnit = value; }
        }
        [TableField]
        public decimal VAT_RETAIL_PER_UNIT
        {
            get { return fVatRetailPerUnit; }
            set { fVatRetailPerUnit = value; }
        }
        [TableField]
        public decimal PVAT_SUPPLIER_PER_UNIT
        {
            get { return fPVatSupplierPerUnit; }
            set { fPVatSupplierPerUnit = value; }
        }
        [TableField]
        public decimal VAT_SUPPLIER_PER_UNIT
        {
            get { return fVatSupplierPerUnit; }
            set { fVatSupplierPerUnit = value; }
        }
        [TableField]
        public DateTime LOT_DOC_DATE
        {
            get { return lot_doc_date; }
            set { lot_doc_date = value; }
        }
        /// <summary>
        /// Backing fields for the per-unit and allowed-quantity properties above. They start at
        /// zero, so an item that was never filled reports zero for each of them.
        /// </summary>
        private decimal fMaxAllowedQuantity = 0.0m;
        private decimal fPVatRetailPerUnit = 0.0m;
        private decimal fVatRetailPerUnit = 0.0m;
        private decimal fPVatSupplierPerUnit = 0.0m;
        private decimal fVatSupplierPerUnit = 0.0m;
        #endregion

        [DisplayNameEx("Цена поставщика с НДС")]
        [SearchableProperty("Цена поставщика с НДС")]
        [TableField]
        public decimal PRICE_SUPPLIER
        {
            get { return price_supplier; }
            set { price_supplier = value; }
        }
        [DisplayNameEx("Ставка НДС поставщика")]
        [SearchableProperty("Ставка НДС поставщика")]
        [TableField]
        public int VAT_PERCENT_SUPPLIER
        {
            get { return vat_percent_supplier; }
            set { vat_percent_supplier = value; }
        }

        [TableField]
        [SearchableProperty("Ставка НДС розничная")]
        [DisplayNameEx("Ставка НДС розничная")]
        public int VAT_PERCENT_RETAIL
        {
            get { return vat_percent_retail; }
            set { vat_percent_retail = value; }
        }

        [SearchableProperty("Номер серии")]
        [TableField]
        [DisplayNameEx("Номер серии")]
        public string SERIES_NUMBER
        {
            get { return series_number; }
            set { series_number = value; }
        }

        [TableField]
        [SearchableProperty("Срок годности")]
        [DisplayNameEx("Срок годности")]
        public DateTime BEST_BEFORE
        {
            get { return best_before; }
            set { best_before = value; }
        }
        
        [TableField]
        [SearchableProperty("Сумма НДС розничная")]
        [DisplayNameEx("Сумма НДС розничная")]
        public decimal SUM_RETAIL
        {
            get { return sum_retail; }
            set { sum_retail = value; }
        }

        #region Kiz properties


        /// <summary>
        /// The KIZ properties below are plain auto-properties with no validation; consistency
        /// between them is left to the code that fills them.
        /// </summary>
        [TableField]
        [SearchableProperty("Приходная накладная")]
        [DisplayNameEx("Приходная накладная")]
        public string INVOICE_SOURCE
        {
            get { return invoice_source; }
            set { invoice_source = value; }
        }

        [SearchableProperty("Весовой товар")]
        [TableField]
        [DisplayNameEx("Весовой товар")]
        public bool IS_WEIGHT { get; set; }

        [TableField]
        public bool IS_KIZ { get; set; }

        [TableField]
        public bool IS_KIZ_READY { get; set; }

        [TableField]
        public bool IS_KIZ_SSCC { get; set; }

        [TableField]
        public int KIZ_NUMERATOR { get; set; }

        [TableField]
        public int KIZ_DENOMINATOR { get; set; }

        /// <summary>Разделен ли КИЗ на части</summary>
        public bool IsKizDisassembled { get { return KIZ_NUMERATOR != KIZ_DENOMINATOR; } }
        
        [TableField]
        public string KIZ { get; set; }

        [TableField]
        public string KIZ_SGTIN { get; set; }

        /// <summary>
        /// Not marked as a table field and not written by ToXml.
        /// </summary>
        public decimal KIZ_REMAIN { get; set; }

        [TableField]
        public Guid ID_KIZ_GLOBAL { get; set; }

        [TableField]
        public Guid ID_LOT_GLOBAL { get; set; }

        [TableField]
        public Guid ID_KIZ_LOT_INPUT { get; set; }

        /// <summary>
        /// Explicit interface mapping. Reading or writing the document item id through
        /// ISimpleKizEntity acts directly on ID_INTERFIRM_MOVING_ITEM_GLOBAL.
        /// </summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get { return ID_INTERFIRM_MOVING_ITEM_GLOBAL; } set { ID_INTERFIRM_MOVING_ITEM_GLOBAL = value; }
        }

        /// <summary>
        /// Returns the internal list itself typed as IList, so callers that add or remove entries
        /// change this item's KIZ set and KIZ_QUANTITY.
        /// </summary>
        public IList<KizItem> Kiz
        {
            get { return _kiz; }
        }

        /// <summary>
        /// The number of KIZ entries as a decimal, not a sum of quantities. For example, three
        /// KizItem entries give 3 regardless of what each entry holds.
        /// </summary>
        public decimal KIZ_QUANTITY
        {
            get
            {
                return _kiz.Count;
            }
        }

        #endregion

        /// <summary>
        /// Starts from the copy returned by Kz.Ext.MemberwiseCopy. It then gives the copy a
        /// validator bound to the copy itself and a new list holding the same KizItem objects.
        /// Adding or removing entries on the copy therefore leaves the original's list unchanged,
        /// but the entries themselves are shared.
        /// </summary>
        INTERFIRM_MOVING_ITEM ICloneable<INTERFIRM_MOVING_ITEM>.Clone()
        {
            var item = Kz.Ext.MemberwiseCopy(this);
            item.objectValidator = new ItemValidator(item);
            item._kiz = new List<KizItem>(_kiz);
            
            return item;
        }
        /// <summary>
        /// Sets up the list and validator that the rest of the class relies on being non-null.
        /// </summary>
        public INTERFIRM_MOVING_ITEM()
        {
            _kiz = new List<KizItem>();
            objectValidator = new ItemValidator(this);
        }

        #region IValidatableItem Members

        ValidationHandler IValidatableItem.ValidationHandler
        {
            get { return handler; }
            set { handler = value; }
        }

        /// <summary>
        /// Validation messages identify the item by its goods name, which may be null if GOODS_NAME
        /// was never set.
        /// </summary>
        string IValidatableItem.ItemText
        {
            get { return this.GOODS_NAME; }
        }

        /// <summary>
        /// The same validator instance that the IDataErrorInfo members query.
        /// </summary>
        public ItemValidator Validator
        {
            get { return objectValidator; }
        }
        

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Per-column error text comes from the validator; this class adds no checks of its own.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get { return this.objectValidator[columnName]; }
        }

        string IDataErrorInfo.Error
        {
            get { return this.objectValidator.Error; }
        }

        #endregion
        #region ICloneable<INTERFIRM_MOVING_ITEM> Members

        /// <summary>
        /// Builds the target through the constructor, so it gets its own list, validator and fresh
        /// global id first. Which values are then overwritten is decided by ObjectCopier.CopyTo
        /// through the public CopyTo.
        /// </summary>
        public INTERFIRM_MOVING_ITEM Clone()
        {
            INTERFIRM_MOVING_ITEM item = new INTERFIRM_MOVING_ITEM();

            CopyTo(item);

            return item;
        }

        /// <summary>
        /// Copies into an existing instance, so the caller owns and supplies the target.
        /// </summary>
        public void CopyTo(INTERFIRM_MOVING_ITEM item)
        {
            ObjectCopier.CopyTo(this, item);
        }

        #endregion

        #region IReserveDocItem Members

        /// <summary>
        /// Reading and writing accessible quantity maps straight onto MAX_ALLOWED_QUANTITY, with no
        /// other checks.
        /// </summary>
        decimal IReserveDocItem.ACCESSIBLE
        {
            get
            {
                return this.MAX_ALLOWED_QUANTITY;
            }
            set 
            {
                this.MAX_ALLOWED_QUANTITY = value; 
            }
        }
        
        long IReserveDocItem.ID_LOT
        {
            get 
            { 
                return this.ID_LOT_FROM; 
            }
        }

        decimal IReserveDocItem.QUANTITY
        {
            get 
            { 
                return this.QUANTITY; 
            }
        }
        /// <summary>
        /// Always reports no reservation document and, below, no KIZ global id, even when this
        /// item's own ID_KIZ_GLOBAL is set.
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

        /// <summary>
        /// Exposed for the IBalanceOffBalance contract; it is stored only and written neither by
        /// ToXml nor by any method here.
        /// </summary>
        public bool OFF_BALANCE { get { return off_balance; } set { off_balance = value; } }
    }

    /// <summary>
    /// Header of a refusal act that refers back to a moving document through
    /// ID_INTERFIRM_MOVING_GLOBAL. It holds store ids for the main and transit stores at both ends,
    /// together with supplier and retail totals.
    /// </summary>
    public class INTERFIRM_MOVING_REFUSAL_ACT : IBusinessObject
    {
        private long _idContractorTo;

        /// <summary>
        /// Starts as an empty list, but the Items setter can replace it with any list, including
        /// null. ToXml iterates it, so it must be non-null when serialising.
        /// </summary>
        List<INTERFIRM_MOVING_REFUSAL_ACT_ITEM> fItems = new List<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>();

        public INTERFIRM_MOVING_REFUSAL_ACT()
        {
        }
        public List<INTERFIRM_MOVING_REFUSAL_ACT_ITEM> Items
        {
            get
            {
                return fItems;
            }
            set
            {
                fItems = value;
            } 
        }

        /// <summary>
        /// Writes the header fields first and then one ITEM node per entry of Items, in list order.
        /// INTERFIRM_MOVING_NAME is not written.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_REFUSAL_ACT", ID_INTERFIRM_MOVING_REFUSAL_ACT);
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_REFUSAL_ACT_GLOBAL", ID_INTERFIRM_MOVING_REFUSAL_ACT_GLOBAL);
            Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
            Utils.AddNode(root, "ID_STORE_FROM_MAIN", ID_STORE_FROM_MAIN);
            Utils.AddNode(root, "ID_STORE_FROM_TRANSIT", ID_STORE_FROM_TRANSIT);
            Utils.AddNode(root, "ID_STORE_TO_MAIN", ID_STORE_TO_MAIN);
            Utils.AddNode(root, "ID_STORE_TO_TRANSIT", ID_STORE_TO_TRANSIT);
            Utils.AddNode(root, "DATE", DATE);
            Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
            Utils.AddNode(root, "COMMENT", COMMENT);
            Utils.AddNode(root, "ID_USER", ID_USER);
            Utils.AddNode(root, "SUM_SUPPLIER", SUM_SUPPLIER);
            Utils.AddNode(root, "SVAT_SUPPLIER", SVAT_SUPPLIER);
            Utils.AddNode(root, "SUM_RETAIL", SUM_RETAIL);
            Utils.AddNode(root, "SVAT_RETAIL", SVAT_RETAIL);
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_GLOBAL", ID_INTERFIRM_MOVING_GLOBAL);
            Utils.AddNode(root, "ID_CONTRACTOR_TO", ID_CONTRACTOR_TO);

            // Reassigned on each pass; every entry gets its own fresh ITEM node under root.
            XmlNode itemNode;

            foreach (var item in Items)
            {
                itemNode = Utils.AddNode(root, "ITEM");
                item.ToXml(itemNode);
            }
        }
        private long id_interfirm_moving_refusal_act;
        private Guid id_interfirm_moving_refusal_act_global;
        private string mnemocode;
        private long id_store_from_main;
        private long id_store_from_transit;
        private long id_store_to_main;
        private long id_store_to_transit;
        private DateTime date;
        private string document_state;
        private string comment;
        private long id_user;
        private decimal sum_supplier;
        private decimal svat_supplier;
        private decimal sum_retail;
        private decimal svat_retail;
        private Guid id_interfirm_moving_global;
        /// <summary>
        /// Display name of the referenced moving document. It is stored only and not written by
        /// ToXml.
        /// </summary>
        private string interfirm_moving_name;

        public long ID_INTERFIRM_MOVING_REFUSAL_ACT
        {
            get { return id_interfirm_moving_refusal_act; }
            set { id_interfirm_moving_refusal_act = value; }
        }

        public Guid ID_INTERFIRM_MOVING_REFUSAL_ACT_GLOBAL
        {
            get { return id_interfirm_moving_refusal_act_global; }
            set { id_interfirm_moving_refusal_act_global = value; }
        }

        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        public long ID_STORE_FROM_MAIN
        {
            get { return id_store_from_main; }
            set { id_store_from_main = value; }
        }

        public long ID_STORE_FROM_TRANSIT
        {
            get { return id_store_from_transit; }
            set { id_store_from_transit = value; }
        }

        public long ID_STORE_TO_MAIN
        {
            get { return id_store_to_main; }
            set { id_store_to_main = value; }
        }

        public long ID_STORE_TO_TRANSIT
        {
            get { return id_store_to_transit; }
            set { id_store_to_transit = value; }
        }
        
        public long ID_CONTRACTOR_TO
        {
            get { return _idContractorTo; }
            set { _idContractorTo = value; }
        }

        public DateTime DATE
        {
            get { return date; }
            set { date = value; }
        }

        public string DOCUMENT_STATE
        {
            get { return document_state; }
            set { document_state = value; }
        }

        public string COMMENT
        {
            get { return comment; }
            set { comment = value; }
        }

        public long ID_USER
        {
            get { return id_user; }
            set { id_user = value; }
        }

        public decimal SUM_SUPPLIER
        {
            get { return sum_supplier; }
            set { sum_supplier = value; }
        }

        public decimal SVAT_SUPPLIER
        {
            get { return svat_supplier; }
            set { svat_supplier = value; }
        }

        public decimal SUM_RETAIL
        {
            get { return sum_retail; }
            set { sum_retail = value; }
        }

        public decimal SVAT_RETAIL
        {
            get { return svat_retail; }
            set { svat_retail = value; }
        }

        public Guid ID_INTERFIRM_MOVING_GLOBAL
        {
            get { return id_interfirm_moving_global; }
            set { id_interfirm_moving_global = value; }
        }

        public string INTERFIRM_MOVING_NAME
        {
            get { return interfirm_moving_name; }
            set { interfirm_moving_name = value; }
        }

        /// <summary>
        /// Row identity for IBusinessObject comes from the act's own global id and numeric id, not
        /// from the referenced moving document.
        /// </summary>
        public Guid RowGuid
        {
            get { return ID_INTERFIRM_MOVING_REFUSAL_ACT_GLOBAL; }
        }

        public long RowId
        {
            get { return ID_INTERFIRM_MOVING_REFUSAL_ACT; }
        }

        /// <summary>
        /// Joins the mnemocode and the act date with the word "от", with the date shown as
        /// two-digit day, two-digit month and four-digit year separated by dots. If MNEMOCODE is
        /// null, the text starts directly with " от ".
        /// </summary>
        public string RowText
        {
            get { return string.Format("{0} от {1}", MNEMOCODE, DATE.ToString("dd.MM.yyyy")); }
        }

    }
}
