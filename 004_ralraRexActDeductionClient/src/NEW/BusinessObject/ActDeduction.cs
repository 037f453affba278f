/*
 * Holds a deduction document and its rows in memory, and writes them into XML nodes. ACT_DEDUCTION
 * carries the header fields and a ValidatableList of ACT_DEDUCTION_ITEM rows, and it exposes both
 * through the reserve-document and KIZ labeling interfaces. Each row works out its sums as price
 * times quantity and keeps a list of KizItem entries. The header's per-row label and validity
 * checks compare the summed KizItem quantities with the row quantity. Serialization happens in two
 * parts: the header's ToXml writes only header fields to its node, and each row's ToXml writes the
 * row plus one ITEM_KIZ_LIST child per KizItem.
 */
namespace ralraRex.ActDeduction.Client.NEW.BusinessObject
{
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.CommonEx.DocumentReserve;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Core.MetaGe;
    using ralraRex.MetaData.Server;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// The header of the document: scalar fields, KIZ destruction and move data, and the owned row
    /// list. It also serves as IReserveDoc, so reservation code sees its global id and rows, and as
    /// IKizLabeling, which gives each row a label and a validity check by index.
    /// </summary>
    public class ACT_DEDUCTION : IBusinessObject, IReserveDoc, IKizLabeling
    {
        private Guid id_act_deduction_global;
        private string mnemocode;
        private DateTime date;
        private string document_state;
        private string comment;
        private long id_store;
        private long id_deduction_reason;
        private decimal supplier_sum;
        private decimal retail_sum;
        private decimal retail_sum_vat;
        private decimal retail_svat;
        private Guid id_store_type_global;
        private string orderNumber;
        private DateTime orderDate;
        private string base_document_name;
        private Guid id_base_document_global;
        private long id_base_document;
        private long id_base_document_type;
        private bool _externalStoreLock;
        /// <summary>
        /// Created once in the constructor and never replaced, since Items has no setter. Rows are
        /// added to and removed from this same instance, so any code holding Items keeps seeing the
        /// current rows.
        /// </summary>
        private ValidatableList<ACT_DEDUCTION_ITEM> items;
        /// <summary>
        /// Optional external validator for rows. The list calls OnValidateItem, which passes the
        /// call here only when a handler is attached. With none attached, row validation events are
        /// silently dropped.
        /// </summary>
        public ValidationHandler ValidateItem;

        public long ID_ACT_DEDUCTION { get; set; }

        public ACT_DEDUCTION()
        {
            // Binds the list to OnValidateItem rather than directly to ValidateItem. A handler
            // assigned to ValidateItem after construction is still picked up, because the delegate
            // field is read at each validation call.
            items = new ValidatableList<ACT_DEDUCTION_ITEM>(OnValidateItem);
        }

        public Guid ID_STORE_TYPE_GLOBAL
        {
            get { return id_store_type_global; }
            set { id_store_type_global = value; }
        }

        public Guid ID_ACT_DEDUCTION_GLOBAL
        {
            get { return id_act_deduction_global; }
            set { id_act_deduction_global = value; }
        }

        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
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

        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        public string BASE_DOCUMENT_NAME
        {
            get { return base_document_name; }
            set { base_document_name = value; }
        }

        public Guid ID_BASE_DOCUMENT_GLOBAL
        {
            get { return id_base_document_global; }
            set { id_base_document_global = value; }
        }

        public long ID_BASE_DOCUMENT
        {
            get { return id_base_document; }
            set { id_base_document = value; }
        }

        public long ID_BASE_DOCUMENT_TYPE
        {
            get { return id_base_document_type; }
            set { id_base_document_type = value; }
        }

        public long ID_DEDUCTION_REASON
        {
            get { return id_deduction_reason; }
            set { id_deduction_reason = value; }
        }

        public decimal SUPPLIER_SUM
        {
            get { return supplier_sum; }
            set { supplier_sum = value; }
        }

        [EqualityIgnore]
        public decimal RETAIL_SUM
        {
            get { return retail_sum; }
            set { retail_sum = value; }
        }

        [EqualityIgnore]
        public decimal RETAIL_SUM_VAT
        {
            get { return retail_sum_vat; }
            set { retail_sum_vat = value; }
        }

        public decimal RETAIL_SVAT
        {
            get { return retail_svat; }
            set { retail_svat = value; }
        }

        /// <summary>
        /// Row identity for the generic object layer. It reuses the global id, so it stays
        /// Guid.Empty until ID_ACT_DEDUCTION_GLOBAL is set.
        /// </summary>
        public Guid RowGuid
        {
            get { return id_act_deduction_global; }
        }

        /// <summary>
        /// Always 0, so a numeric row id cannot tell two documents apart; RowGuid is the
        /// distinguishing key.
        /// </summary>
        public long RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return mnemocode; }
        }

        public string ORDER_NUMBER
        {
            get { return orderNumber; }
            set { orderNumber = value; }
        }

        public DateTime ORDER_DATE
        {
            get { return orderDate; }
            set { orderDate = value; }
        }

        /// <summary>
        /// These two ints are cast to long when written in ToXml, so they go through the same
        /// AddNode overload as the other numeric ids.
        /// </summary>
        public int ID_KIZ_DESTRUCTION_TYPE { get; set; }
        public int ID_KIZ_DESTRUCTION_METHOD { get; set; }
        public string KIZ_DESTRUCTION_DOC_NUM { get; set; }
        public DateTime KIZ_DESTRUCTION_DOC_DATE { get; set; }

        public Guid ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR { get; set; }
        public string KizMoveDestructionContractorError { get; set; }
        public string KIZ_MOVE_DESTRUCTION_DOC_NUM { get; set; }
        public DateTime KIZ_MOVE_DESTRUCTION_DOC_DATE { get; set; }
        public string KIZ_MOVE_DESTRUCTION_ACT_NUM { get; set; }
        public DateTime KIZ_MOVE_DESTRUCTION_ACT_DATE { get; set; }
        public string KIZ_MOVE_DESTRUCTION_FIAS_AOGUID { get; set; }
        public string KIZ_MOVE_DESTRUCTION_FIAS_HOUSEGUID { get; set; }
        public string KIZ_MOVE_DESTRUCTION_FIAS_FLAT { get; set; }
        public string KIZ_DESTRUCTION_OP { get; set; }

        public int DEDUCTION_REASON_CODE { get; set; }
        public string DEDUCTION_REASON_NAME { get; set; }

        #region validator handler
        /// <summary>
        /// Forwards a row validation event from the list to ValidateItem, keeping the original
        /// sender and args so the handler can write its result into e.
        /// </summary>
        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                this.ValidateItem(sender, e);
        }

        public ValidatableList<ACT_DEDUCTION_ITEM> Items
        {
            get { return this.items; }
        }
        #endregion

        /// <summary>
        /// Writes header fields as child elements of root, in a fixed order. Some elements are left
        /// out depending on their values. The base-document group appears only when the base global
        /// id is set. The reason id appears only when it is above zero, so 0 or a negative value
        /// produces no element. Each KIZ date is skipped when it equals DateTime.MinValue, the
        /// default for an unset DateTime. Rows are not written here; each ACT_DEDUCTION_ITEM has
        /// its own ToXml.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            ralraRex.MetaData.Core.Utils.AddNode(root, "MNEMOCODE", this.MNEMOCODE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "DATE", this.DATE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "COMMENT", this.COMMENT);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ID_STORE", this.ID_STORE);

            // The whole base-document block depends on the global id alone. A nonzero
            // ID_BASE_DOCUMENT with an empty global id writes none of the four elements.
            if (!ID_BASE_DOCUMENT_GLOBAL.Equals(Guid.Empty))
            {
                ralraRex.MetaData.Core.Utils.AddNode(root, "BASE_DOCUMENT_NAME", this.BASE_DOCUMENT_NAME);
                ralraRex.MetaData.Core.Utils.AddNode(root, "ID_BASE_DOCUMENT", this.ID_BASE_DOCUMENT);
                ralraRex.MetaData.Core.Utils.AddNode(root, "ID_BASE_DOCUMENT_GLOBAL", this.ID_BASE_DOCUMENT_GLOBAL);
                ralraRex.MetaData.Core.Utils.AddNode(root, "ID_BASE_DOCUMENT_TYPE", this.ID_BASE_DOCUMENT_TYPE);
            }

            ralraRex.MetaData.Core.Utils.AddNode(root, "RETAIL_SUM", this.RETAIL_SUM);
            ralraRex.MetaData.Core.Utils.AddNode(root, "RETAIL_SUM_VAT", this.RETAIL_SUM_VAT);

            // For example, a reason id of 7 is written, while 0 omits the element entirely instead
            // of sending a zero reference.
            if (ID_DEDUCTION_REASON > 0)
                ralraRex.MetaData.Core.Utils.AddNode(root, "ID_DEDUCTION_REASON", this.ID_DEDUCTION_REASON);

            ralraRex.MetaData.Core.Utils.AddNode(root, "ORDER_NUMBER", this.ORDER_NUMBER);
            ralraRex.MetaData.Core.Utils.AddNode(root, "ORDER_DATE", this.ORDER_DATE);
            // The explicit long casts pick the numeric AddNode overload used for ids. These two
            // are written even when 0, unlike ID_DEDUCTION_REASON.
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(ID_KIZ_DESTRUCTION_TYPE), (long)this.ID_KIZ_DESTRUCTION_TYPE);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(ID_KIZ_DESTRUCTION_METHOD), (long)this.ID_KIZ_DESTRUCTION_METHOD);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_DESTRUCTION_DOC_NUM), this.KIZ_DESTRUCTION_DOC_NUM);
            // DateTime.MinValue marks an unset date. The element is dropped rather than written
            // with that placeholder value.
            if (this.KIZ_DESTRUCTION_DOC_DATE != DateTime.MinValue)
                ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_DESTRUCTION_DOC_DATE), this.KIZ_DESTRUCTION_DOC_DATE);
            // Written even when it equals Guid.Empty, unlike the base-document global id.
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR), this.ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_MOVE_DESTRUCTION_DOC_NUM), this.KIZ_MOVE_DESTRUCTION_DOC_NUM);
            if (this.KIZ_MOVE_DESTRUCTION_DOC_DATE != DateTime.MinValue)
                ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_MOVE_DESTRUCTION_DOC_DATE), this.KIZ_MOVE_DESTRUCTION_DOC_DATE);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_MOVE_DESTRUCTION_ACT_NUM), this.KIZ_MOVE_DESTRUCTION_ACT_NUM);
            if (this.KIZ_MOVE_DESTRUCTION_ACT_DATE != DateTime.MinValue)
                ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_MOVE_DESTRUCTION_ACT_DATE), this.KIZ_MOVE_DESTRUCTION_ACT_DATE);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_MOVE_DESTRUCTION_FIAS_AOGUID), this.KIZ_MOVE_DESTRUCTION_FIAS_AOGUID);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_MOVE_DESTRUCTION_FIAS_HOUSEGUID), this.KIZ_MOVE_DESTRUCTION_FIAS_HOUSEGUID);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ_MOVE_DESTRUCTION_FIAS_FLAT), this.KIZ_MOVE_DESTRUCTION_FIAS_FLAT);
            ralraRex.MetaData.Core.Utils.AddNode(root, "KIZ_DESTRUCTION_OP", this.KIZ_DESTRUCTION_OP);
        }

        Guid IReserveDoc.IdDocGlobal => ID_ACT_DEDUCTION_GLOBAL;

        /// <summary>
        /// Builds a new List on every read, using an identity conversion. Adding to or removing
        /// from the returned list does not change Items, but the row objects in it are the same
        /// instances, so changing a row does show through.
        /// </summary>
        List<IReserveDocItem> IReserveDoc.Items => Items.ConvertAll<IReserveDocItem>(x => x);

        public bool EXTERNAL_STORE_LOCK { get => _externalStoreLock; set => _externalStoreLock = value; }

        /// <summary>
        /// Gives the label for row i as "summed KIZ quantity из row quantity", with both parts
        /// truncated to int. It returns null when i is out of range or the row is not marked
        /// IS_KIZ. For example, KizItem quantities 1, 1 and 0.5 with QUANTITY 3 give "2 из 3",
        /// because 2.5 is truncated to 2.
        /// </summary>
        public string GetLabel(int i)
        {
            // The bounds check turns a negative or too-large index into null instead of an
            // exception from the indexer.
            var item = i >= 0 && i < Items.Count ? Items[i] : null;
            if (item == null || !item.IS_KIZ)
                return null;
            return $"{(int)item.Kiz.Sum(x => x.QUANTITY)} из {(int)item.QUANTITY}";
        }

        /// <summary>
        /// True when the KizItem quantities for row i add up exactly to the row's QUANTITY,
        /// compared as decimals, and false for an index out of range. IS_KIZ is not checked. A row
        /// with QUANTITY 0 and no KizItems is valid because an empty sum is 0, while QUANTITY 5
        /// with no KizItems is invalid.
        /// </summary>
        public bool IsValid(int i)
        {
            var item = i >= 0 && i < Items.Count ? Items[i] : null;
            if (item == null)
                return false;
            return item.Kiz.Sum(x => x.QUANTITY) == item.QUANTITY;
        }
    }
    /// <summary>
    /// One row of the document. It holds lot, goods and price data, KIZ flags, and a list of
    /// KizItem entries. It plugs into table editing and validation through ItemValidator and
    /// IDataErrorInfo, into reservation through IReserveDocItem, and into KIZ handling through
    /// IKizEntity and ISimpleKizEntity.
    /// </summary>
    public class ACT_DEDUCTION_ITEM : ITableEditorItem, IValidatableItem, System.ComponentModel.IDataErrorInfo, IReserveDocItem, IBalanceOffBalance, IKizEntity, ISimpleKizEntity, ICloneable<ACT_DEDUCTION_ITEM>
    {
        /// <summary>
        /// Owned per row. Both the constructor and the typed Clone create a fresh list, so rows
        /// never share one list instance.
        /// </summary>
        private List<KizItem> _kiz;
        private Guid id_act_deduction_global;
        private Guid id_act_deduction_item_global;
        private Guid id_lot_global;
        private long id_lot;
        private long id_store;
        private decimal quantity;
        private decimal quantity_rem;
        private decimal price_sup;
        private decimal pvat_sal;
        private decimal svat_sal;
        private decimal price_sal;
        private decimal sum_sal;
        private decimal vat_sal;
        private string goods_kind_name;
        private string lot_mnemocode;
        private string goods_name;
        private string producer;
        private string scaling_ratio_name;
        private string series_number;
        private DateTime best_before;
        private DateTime lot_doc_date;
        private bool off_balance;
        private string goods_code;

        /// <summary>
        /// Worked out on each read, not stored. For example, PRICE_SUP 12.50 and QUANTITY 4 give
        /// 50.00, and the value changes at once when either input changes.
        /// </summary>
        public decimal SUM_SUP { get { return price_sup * QUANTITY; } }

        public string GOODS_KIND_NAME
        {
            get { return goods_kind_name; }
            set { goods_kind_name = value; }
        }

        public Guid ID_ACT_DEDUCTION_GLOBAL
        {
            get { return id_act_deduction_global; }
            set { id_act_deduction_global = value; }
        }

        public Guid ID_ACT_DEDUCTION_ITEM_GLOBAL
        {
            get { return id_act_deduction_item_global; }
            set { id_act_deduction_item_global = value; }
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

        public long ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public decimal PRICE_SUP
        {
            get { return price_sup; }
            set { price_sup = value; }
        }

        public decimal PVAT_SAL
        {
            get { return pvat_sal; }
            set { pvat_sal = value; }
        }

        /// <summary>
        /// Worked out from pvat_sal times quantity. The svat_sal field is not read here.
        /// </summary>
        public decimal SVAT_SAL { get { return pvat_sal * quantity; } }

        public decimal PRICE_SAL
        {
            get { return price_sal; }
            set { price_sal = value; }
        }

        /// <summary>
        /// Worked out from price_sal times quantity. The sum_sal field is not read here. For
        /// example, 80 × 2.5 gives 200.
        /// </summary>
        public decimal SUM_SAL { get { return price_sal * quantity; } }

        public decimal VAT_SAL
        {
            get { return vat_sal; }
            set { vat_sal = value; }
        }

        public string LOT_MNEMOCODE
        {
            get { return lot_mnemocode; }
            set { lot_mnemocode = value; }
        }

        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        public string PRODUCER
        {
            get { return producer; }
            set { producer = value; }
        }

        public string SCALING_RATIO_NAME
        {
            get { return scaling_ratio_name; }
            set { scaling_ratio_name = value; }
        }

        public string SERIES_NUMBER
        {
            get { return series_number; }
            set { series_number = value; }
        }

        public DateTime BEST_BEFORE
        {
            get { return best_before; }
            set { best_before = value; }
        }

        [EqualityIgnore]
        public decimal QUANTITY_REM
        {
            get { return quantity_rem; }
            set { quantity_rem = value; }
        }

        public DateTime LOT_DOC_DATE
        {
            get { return lot_doc_date; }
            set { lot_doc_date = value; }
        }

        public int NUMERATOR { get; set; }
        public int DENOMINATOR { get; set; }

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

        /// <summary>
        /// True when the KIZ fraction is not whole. For example, 1 of 10 gives true, while 10 of
        /// 10, or 0 and 0 on a fresh row, give false.
        /// </summary>
        public bool IsKizDisassembled => this.KIZ_NUMERATOR != this.KIZ_DENOMINATOR;

        [TableField]
        public string KIZ { get; set; }

        [TableField]
        public string KIZ_SGTIN { get; set; }

        public decimal KIZ_REMAIN { get; set; }

        [TableField]
        public Guid ID_KIZ_GLOBAL { get; set; }

        [TableField]
        public Guid ID_KIZ_LOT_INPUT { get; set; }

        /// <summary>
        /// Through ISimpleKizEntity the document-item id is this row's global id. Reading or
        /// writing it changes ID_ACT_DEDUCTION_ITEM_GLOBAL directly.
        /// </summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM { get => ID_ACT_DEDUCTION_ITEM_GLOBAL; set => ID_ACT_DEDUCTION_ITEM_GLOBAL = value; }
        public IList<KizItem> Kiz => _kiz;

        /// <summary>
        /// The typed clone copies all members through GTINUtils.MemberwiseCopy, then replaces two
        /// of them. The copy gets its own ItemValidator bound to the copy, so its checks look at
        /// the copy and not at the source row. It also gets its own KIZ list holding the same
        /// entries, so adding or removing entries on one row does not change the other.
        /// </summary>
        ACT_DEDUCTION_ITEM ICloneable<ACT_DEDUCTION_ITEM>.Clone()
        {
            var item = GTINUtils.MemberwiseCopy<ACT_DEDUCTION_ITEM>(Kz.Ext, this);
            item.objectValidator = new ItemValidator(item);
            item._kiz = new List<KizItem>(this._kiz);
            return item;
        }

        /// <summary>
        /// Handler, ValidationHandler and the explicit IValidatableItem.ValidationHandler all read
        /// and write the one handler field. Setting any of them changes the others.
        /// </summary>
        public ValidationHandler Handler { get => handler; set => handler = value; }

        /// <summary>
        /// The setter can swap the validator. Validator, the IDataErrorInfo indexer and Error read
        /// the same field afterwards.
        /// </summary>
        public ItemValidator ObjectValidator { get => objectValidator; set => objectValidator = value; }

        public ValidationHandler ValidationHandler
        {
            get { return this.handler; }
            set { this.handler = value; }
        }

        public string ItemText
        {
            get { return this.goods_name; }
        }

        /// <summary>
        /// Every new row gets a fresh global id, a validator bound to itself and an empty KIZ list.
        /// Code that reads Kiz or Validator can therefore rely on non-null values, unless
        /// ObjectValidator is later set to null.
        /// </summary>
        public ACT_DEDUCTION_ITEM()
        {
            this.id_act_deduction_item_global = Guid.NewGuid();
            this.objectValidator = new ItemValidator(this);
            _kiz = new List<KizItem>();
        }

        ValidationHandler IValidatableItem.ValidationHandler
        {
            get { return this.handler; }
            set { this.handler = value; }
        }

        /// <summary>
        /// Per-column error text for data-bound editors. It is taken straight from the validator,
        /// so the validator's rules decide what each column shows.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get { return this.objectValidator[columnName]; }
        }

        string IValidatableItem.ItemText
        {
            get { return this.goods_name; }
        }

        private ValidationHandler handler;
        private ItemValidator objectValidator;

        public ItemValidator Validator
        {
            get { return this.objectValidator; }
        }

        string System.ComponentModel.IDataErrorInfo.Error
        {
            get { return this.objectValidator.Error; }
        }

        /// <summary>
        /// Builds the copy through the constructor and then CopyTo. The copy starts with a fresh id
        /// and validator, but CopyTo then sets its id to this row's id. Anything CopyTo does not
        /// assign keeps its constructor default; the KIZ list, for example, stays empty.
        /// </summary>
        public object Clone()
        {
            ACT_DEDUCTION_ITEM item = new ACT_DEDUCTION_ITEM();
            this.CopyTo(item);
            return item;
        }

        /// <summary>
        /// Overwrites the target's global id with this row's id, so afterwards both rows share the
        /// same identity. It copies lot, goods, price, quantity and KIZ flag fields by direct field
        /// assignment, which skips any property logic.
        /// </summary>
        public void CopyTo(ACT_DEDUCTION_ITEM item)
        {
            item.id_act_deduction_item_global = this.id_act_deduction_item_global;
            item.id_lot_global = this.id_lot_global;
            item.id_lot = this.id_lot;
            item.lot_mnemocode = this.lot_mnemocode;
            item.best_before = this.best_before;
            item.goods_name = this.goods_name;
            item.producer = this.producer;
            item.scaling_ratio_name = this.scaling_ratio_name;
            item.series_number = this.series_number;
            item.quantity = this.quantity;
            item.quantity_rem = this.quantity_rem;
            item.price_sal = this.price_sal;
            item.price_sup = this.price_sup;
            item.pvat_sal = this.pvat_sal;
            item.sum_sal = this.sum_sal;
            item.svat_sal = this.svat_sal;
            item.vat_sal = this.vat_sal;
            item.producer = this.producer;
            item.lot_doc_date = this.lot_doc_date;
            item.IS_KIZ = this.IS_KIZ;
            item.IS_KIZ_READY = this.IS_KIZ_READY;
            item.IS_KIZ_SSCC = this.IS_KIZ_SSCC;
            item.KIZ_NUMERATOR = this.KIZ_NUMERATOR;
            item.KIZ_DENOMINATOR = this.KIZ_DENOMINATOR;
            item.KIZ = this.KIZ;
            item.ID_KIZ_GLOBAL = this.ID_KIZ_GLOBAL;
        }

        /// <summary>
        /// Writes this row under root. The row and lot global ids are written only when not
        /// Guid.Empty. QUANTITY, VAT_SAL, KIZ and IS_KIZ are always written. ID_KIZ_GLOBAL is
        /// written only when set. Last comes one new ITEM_KIZ_LIST child per KizItem, each filled
        /// by that entry's own ToXml.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            if (this.id_act_deduction_item_global != Guid.Empty)
                ralraRex.MetaData.Core.Utils.AddNode(root, "ID_ACT_DEDUCTION_ITEM_GLOBAL", this.id_act_deduction_item_global);
            if (this.ID_LOT_GLOBAL != Guid.Empty)
                ralraRex.MetaData.Core.Utils.AddNode(root, "ID_LOT_GLOBAL", this.id_lot_global);
            ralraRex.MetaData.Core.Utils.AddNode(root, "QUANTITY", this.quantity);
            ralraRex.MetaData.Core.Utils.AddNode(root, "VAT_SAL", this.vat_sal);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(KIZ), this.KIZ);
            ralraRex.MetaData.Core.Utils.AddNode(root, nameof(IS_KIZ), this.IS_KIZ);
            if (ID_KIZ_GLOBAL != Guid.Empty)
                ralraRex.MetaData.Core.Utils.AddNode(root, nameof(ID_KIZ_GLOBAL), this.ID_KIZ_GLOBAL);
            // AddNode with only a name returns the new node, and the KizItem serializes itself
            // into it. Three entries therefore give three sibling ITEM_KIZ_LIST elements, and none
            // appear when the list is empty.
            foreach (var x in _kiz)
                x.ToXml(ralraRex.MetaData.Core.Utils.AddNode(root, "ITEM_KIZ_LIST"));
        }

        /// <summary>
        /// Reservation code reads and writes availability through QUANTITY_REM. A value set through
        /// ACCESSIBLE is seen in QUANTITY_REM, and the other way round.
        /// </summary>
        decimal IReserveDocItem.ACCESSIBLE { get => QUANTITY_REM; set => QUANTITY_REM = value; }

        long IReserveDocItem.ID_LOT => ID_LOT;

        decimal IReserveDocItem.QUANTITY => QUANTITY;

        /// <summary>
        /// Through the reserve interface this row always reports an empty reserve-document id.
        /// </summary>
        Guid IReserveDocItem.IdReserveDoc => Guid.Empty;

        /// <summary>
        /// Through the reserve interface the KIZ id is always null, whatever the public
        /// ID_KIZ_GLOBAL holds, so reservation sees rows without a KIZ id.
        /// </summary>
        Guid? IReserveDocItem.ID_KIZ_GLOBAL => default(Guid?);

        public bool OFF_BALANCE { get => off_balance; set => off_balance = value; }

        public string GOODS_CODE { get => goods_code; set => goods_code = value; }

        public Guid ID_DOCUMENT_ITEM_ADD { get; set; }

        public bool IS_WEIGHT { get; set; }
    }
}
