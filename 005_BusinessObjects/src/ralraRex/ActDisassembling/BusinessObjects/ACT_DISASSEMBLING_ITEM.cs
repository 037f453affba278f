/*
 * Holds one row of a disassembling act: a goods item taken from a source lot and scaling ratio
 * with its own quantity and prices (the FROM fields), and produced as a target lot and scaling
 * ratio with QUANTITY, PRICE and PRICE_VAT. Properties marked [TableField] form the stored row,
 * with the global GUID as the table key, while ObjectId and PrimaryKey report the long id. The
 * reservation and marking interfaces read the source side, ID_LOT_FROM and QUANTITY_FROM. Each
 * instance owns an ItemValidator bound to itself and a list of KizItem entries, and both copy
 * paths rebuild the validator and give the copy its own list. ToXml writes ids, quantities, prices
 * and marking fields, then one node per KizItem.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.MetaData.Server;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActDisassembling.BusinessObjects
{
    [Serializable]
    public class ACT_DISASSEMBLING_ITEM :
        BusinessObject,
        ITableEditorItem,
        IValidatableItem,
        IDataErrorInfo,
        IReserveDocItem,
        IBalanceOffBalance,
        IGosContractDocItem,
        IKizEntity,
        ISimpleKizEntity,
        IKizItems,
        ICloneable<ACT_DISASSEMBLING_ITEM>
    {
        protected long idActDisassemblingItem;
        /// <summary>
        /// Table key of the item; the default constructor fills it with a fresh GUID, and
        /// ISimpleKizEntity.ID_DOCUMENT_ITEM reads and writes this same value.
        /// </summary>
        protected Guid idActDisassemblingItemGlobal;
        protected Guid id_act_disassembling_global;
        protected long idActDisassembling;
        protected long idGoods;
        /// <summary>
        /// Target-side quantity; QTY reads it, and so does KIZ_SCAN_QTY when IS_KIZ is false,
        /// whereas the reservation and marking interfaces use quantityFrom.
        /// </summary>
        protected decimal quantity;

        protected long idLotFrom;
        protected long idScalingRatioFrom;

        protected long idLotTo;
        protected long idScalingRatioTo;

        protected decimal price;

        protected decimal priceVat;
        protected decimal priceFrom;
        protected decimal priceVatFrom;
        protected decimal quantityFrom;

        /// <summary>
        /// Backing field for both Accessible and the explicit IReserveDocItem.ACCESSIBLE, so a
        /// write through either one is seen by the other.
        /// </summary>
        protected decimal accessible;

        protected string goodsName = String.Empty;

        protected string lotFrom = String.Empty;
        protected string scalingRatioFrom = String.Empty;

        protected string lotTo = String.Empty;
        protected string scalingRatioTo = String.Empty;

        protected long idDocument;
        protected long idTableData;

        protected decimal taxRate;

        public ACT_DISASSEMBLING_ITEM()
            : base()
        {
            // A new item gets a distinct key here; the copy constructor keeps the source's GUID
            // instead, so such a copy shares its key with the original.
            idActDisassemblingItemGlobal = Guid.NewGuid();

            // The validator is bound to this instance, which is why both copy paths create a new
            // one for the copy.
            objectValidator = new ItemValidator(this);

            // Starting with an empty list lets Kiz, the ToXml loop and KIZ_SCAN_QTY enumerate a
            // new item without a null check.
            _kiz = new System.Collections.Generic.List<KizItem>();
        }

        #region Записываемые поля
        [TableField]
        public long ID_ACT_DISASSEMBLING_ITEM
        {
            get { return idActDisassemblingItem; }
            set { idActDisassemblingItem = value; }
        }

        /// <summary>
        /// Unlike ObjectId and PrimaryKey, which use ID_ACT_DISASSEMBLING_ITEM, the row's table key
        /// is this GUID.
        /// </summary>
        [TableKeyField]
        public Guid ID_ACT_DISASSEMBLING_ITEM_GLOBAL
        {
            get { return idActDisassemblingItemGlobal; }
            set { idActDisassemblingItemGlobal = value; }
        }

        [TableField]
        public long ID_ACT_DISASSEMBLING
        {
            get { return idActDisassembling; }
            set { idActDisassembling = value; }
        }

        [TableField]
        public long ID_GOODS
        {
            get { return idGoods; }
            set { idGoods = value; }
        }

        [TableField]
        public long ID_LOT_FROM
        {
            get { return idLotFrom; }
            set { idLotFrom = value; }
        }

        [TableField]
        public long ID_SCALING_RATIO_FROM
        {
            get { return idScalingRatioFrom; }
            set { idScalingRatioFrom = value; }
        }

        [TableField]
        public long ID_LOT_TO
        {
            get { return idLotTo; }
            set { idLotTo = value; }
        }

        [TableField]
        public long ID_SCALING_RATIO_TO
        {
            get { return idScalingRatioTo; }
            set { idScalingRatioTo = value; }
        }

        [TableField]
        public Guid ID_ACT_DISASSEMBLING_GLOBAL
        {
            get { return id_act_disassembling_global; }
            set { id_act_disassembling_global = value; }
        }
        #endregion

        #region Имена, не записываемые в поля БД (Readonly)
        [TableField]
        [DisplayNameEx("Товар")]
        [GosContractDocItemProperty(GosContractDocItemPropertyKind.Goods)]
        public string GOODS_NAME
        {
            get { return goodsName; }
            set { goodsName = value; }
        }

        public void Bind(ralraRex.Contracts.Client.GosContract.BusinessObject.GOS_CONTRACT contract, ralraRex.Contracts.Client.GosContract.BusinessObject.GOS_CONTRACT_GOODS goods)
        {
        }

        /// <summary>
        /// Read-only alias of the target-side QUANTITY, not of QUANTITY_FROM.
        /// </summary>
        public decimal QTY { get { return QUANTITY; } }

        [TableField]
        public Guid ID_GOS_CONTRACT_GOODS { get; set; }

        /// <summary>
        /// Substitutes 1 for an unset 0, so a pair left at its defaults reads as 1/1 instead of
        /// 0/0, and a stored 3 and 0 read as 3/1.
        /// </summary>
        public int NUMERATOR { get { return numerator != 0 ? numerator : 1; } }

        public int DENOMINATOR { get { return denominator != 0 ? denominator : 1; } }


        [TableField]
        [DisplayNameEx("Исход. партия")]
        public string LOT_FROM
        {
            get { return lotFrom; }
            set { lotFrom = value; }
        }

        [TableField]
        [DisplayNameEx("Исход. един.")]
        public string SCALING_RATIO_FROM
        {
            get { return scalingRatioFrom; }
            set { scalingRatioFrom = value; }
        }

        [TableField]
        [DisplayNameEx("Раз. един.")]
        public string SCALING_RATIO_TO
        {
            get { return scalingRatioTo; }
            set { scalingRatioTo = value; }
        }

        [TableField]
        [DisplayNameEx("Количество раз.")]
        [GosContractDocItemProperty(GosContractDocItemPropertyKind.Quantity)]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Unlike LOT_FROM, this name has no [TableField], so it is not among the mapped row
        /// fields.
        /// </summary>
        public string LOT_TO
        {
            get { return lotTo; }
            set { lotTo = value; }
        }

        [TableField]
        [DisplayNameEx("Раз. цена")]
        public decimal PRICE
        {
            get { return price; }
            set { price = value; }
        }

        [DisplayNameEx("Раз. цена с налогом")]
        [TableField]
        public decimal PRICE_VAT
        {
            get { return priceVat; }
            set { priceVat = value; }
        }

        /// <summary>
        /// Source-side quantity; IReserveDocItem.QUANTITY and ISimpleKizEntity.QUANTITY both read
        /// it, and the latter also writes it.
        /// </summary>
        [TableField]
        public decimal QUANTITY_FROM
        {
            get { return quantityFrom; }
            set { quantityFrom = value; }
        }

        [TableField]
        public decimal PRICE_FROM
        {
            get { return priceFrom; }
            set { priceFrom = value; }
        }

        [TableField]
        public decimal PRICE_VAT_FROM
        {
            get { return priceVatFrom; }
            set { priceVatFrom = value; }
        }

        #endregion

        #region IEditorItem Members
        public override long ObjectId
        {
            get { return idActDisassemblingItem; }
        }
        /// <summary>
        /// Text form of the long id: 42 gives "42", and an item whose id was never assigned gives
        /// "0".
        /// </summary>
        public override string PrimaryKey
        {
            get { return idActDisassemblingItem.ToString(); }
        }
        #endregion

        #region IReserveDocItem Members
        [TableField]
        public decimal Accessible
        {
            get
            {
                return accessible;
            }
            set
            {
                accessible = value;
            }
        }

        [TableField]
        public long ID_DOCUMENT
        {
            get { return idDocument; }
            set { idDocument = value; }
        }

        [TableField]
        public long ID_TABLE_DATA
        {
            get { return idTableData; }
            set { idTableData = value; }
        }

        /// <summary>
        /// Not a [TableField] and not written by ToXml; the copy constructor copies it.
        /// </summary>
        protected DateTime lot_doc_date;
        public DateTime LOT_DOC_DATE
        {
            get { return lot_doc_date; }
            set { lot_doc_date = value; }
        }


        /// <summary>
        /// Not mapped as a table field; the copy constructor copies it, but ToXml does not write
        /// it.
        /// </summary>
        public decimal TAX_RATE
        {
            get { return taxRate; }
            set { taxRate = value; }
        }

        #endregion

        #region Маркировка

        /// <summary>
        /// Plain auto-properties without [TableField], kept apart from the private numerator and
        /// denominator that lie behind NUMERATOR and DENOMINATOR.
        /// </summary>
        public int NUMERATOR_FROM { get; set; } = 0;
        public int DENOMINATOR_FROM { get; set; } = 0;
        public int NUMERATOR_TO { get; set; } = 0;
        public int DENOMINATOR_TO { get; set; } = 0;

        #region Для хранения ID товара в GIS
        protected string goods_code;
        [TableField]
        public string GOODS_CODE
        {
            get { return goods_code; }
            set { goods_code = value; }
        }
        #endregion



        #region Коллекция КИЗов
        /// <summary>
        /// Marked [NonSerialized], and its public getter Kiz carries [IgnoreCopy]; the IKizItems
        /// setter replaces the list reference itself, so later changes the caller makes to that
        /// list show through Kiz.
        /// </summary>
        [NonSerialized]
        IList<KizItem> _kiz;
        [IgnoreCopy]
        public IList<KizItem> Kiz => _kiz;
        IList<KizItem> IKizItems.KizItems { set => _kiz = value; }
        #endregion
        #endregion

        /// <summary>
        /// Copy constructor. It copies field by field rather than calling the default constructor,
        /// so handler, OFF_BALANCE, GOODS_CODE, the KIZ_PACK and SGTIN
        /// strings, ID_KIZ_PACK_GLOBAL, ID_KIZ_PARENT, ID_KIZ_LOT_INPUT and
        /// NUMERATOR_FROM/DENOMINATOR_FROM keep their type defaults; _kiz starts empty and
        /// objectValidator is bound to the copy.
        /// </summary>
        public ACT_DISASSEMBLING_ITEM(ACT_DISASSEMBLING_ITEM init)
        {
            idActDisassemblingItem = init.idActDisassemblingItem;
            idActDisassemblingItemGlobal = init.idActDisassemblingItemGlobal;
            id_act_disassembling_global = init.id_act_disassembling_global;
            idActDisassembling = init.idActDisassembling;
            idGoods = init.idGoods;

            quantity = init.quantity;

            idLotFrom = init.idLotFrom;
            idScalingRatioFrom = init.idScalingRatioFrom;

            idScalingRatioTo = init.idScalingRatioTo;
            idLotTo = init.idLotTo;

            goodsName = init.goodsName;
            lotFrom = init.lotFrom;
            scalingRatioFrom = init.scalingRatioFrom;
            lotTo = init.lotTo;
            scalingRatioTo = init.scalingRatioTo;

            price = init.price;

            priceVat = init.priceVat;
            priceFrom = init.priceFrom;
            priceVatFrom = init.priceVatFrom;
            quantityFrom = init.quantityFrom;

            accessible = init.accessible;
            idDocument = init.idDocument;
            idTableData = init.idTableData;
            taxRate = init.taxRate;
            lot_doc_date = init.lot_doc_date;

            ID_GOS_CONTRACT_GOODS = init.ID_GOS_CONTRACT_GOODS;



            IS_KIZ = init.IS_KIZ;
            IS_KIZ_READY = init.IS_KIZ_READY;
            IS_KIZ_SSCC = init.IS_KIZ_SSCC;
            KIZ_NUMERATOR = init.KIZ_NUMERATOR;
            KIZ_DENOMINATOR = init.KIZ_DENOMINATOR;

            KIZ = init.KIZ;
            ID_KIZ_GLOBAL = init.ID_KIZ_GLOBAL;
            ID_LOT_GLOBAL = init.ID_LOT_GLOBAL;

            // The private fields are copied directly rather than through NUMERATOR and
            // DENOMINATOR, so a 0 stays 0 in the copy instead of becoming 1.
            numerator = init.numerator;
            NUMERATOR_TO = init.NUMERATOR_TO;
            denominator = init.denominator;
            DENOMINATOR_TO = init.DENOMINATOR_TO;

            objectValidator = new ItemValidator(this);
            _kiz = new System.Collections.Generic.List<KizItem>();
        }

        public void ToXml(System.Xml.XmlDocument doc, System.Xml.XmlNode root)
        {
            // Writes one child node per value under root, in this fixed order; display strings
            // such as GOODS_NAME or LOT_FROM are left out, and only ids, quantities, prices and
            // marking fields go in.
            Utils.AddNode(root, "ID_ACT_DISASSEMBLING_ITEM", ID_ACT_DISASSEMBLING_ITEM);
            Utils.AddNode(root, "ID_ACT_DISASSEMBLING", ID_ACT_DISASSEMBLING);
            Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            Utils.AddNode(root, "QUANTITY", QUANTITY);
            Utils.AddNode(root, "ID_LOT_FROM", ID_LOT_FROM);
            Utils.AddNode(root, "ID_SCALING_RATIO_FROM", ID_SCALING_RATIO_FROM);
            Utils.AddNode(root, "ID_LOT_TO", ID_LOT_TO);
            Utils.AddNode(root, "ID_SCALING_RATIO_TO", ID_SCALING_RATIO_TO);
            Utils.AddNode(root, "PRICE", PRICE);
            Utils.AddNode(root, "PRICE_VAT", PRICE_VAT);
            Utils.AddNode(root, "ID_DOCUMENT", ID_DOCUMENT);
            Utils.AddNode(root, "ID_TABLE_DATA", ID_TABLE_DATA);
            Utils.AddNode(root, "QUANTITY_FROM", QUANTITY_FROM);
            Utils.AddNode(root, "PRICE_FROM", PRICE_FROM);
            Utils.AddNode(root, "PRICE_VAT_FROM", PRICE_VAT_FROM);
            Utils.AddNode(root, "ID_ACT_DISASSEMBLING_GLOBAL", ID_ACT_DISASSEMBLING_GLOBAL);
            Utils.AddNode(root, "ID_ACT_DISASSEMBLING_ITEM_GLOBAL", ID_ACT_DISASSEMBLING_ITEM_GLOBAL);

            //Добавлять Global-идентификаторы при обмене КИЗом.            
            Utils.AddNode(root, "KIZ", KIZ);
            Utils.AddNode(root, "KIZ_SGTIN", KIZ_SGTIN);
            Utils.AddNode(root, "IS_KIZ", IS_KIZ);
            Utils.AddNode(root, "KIZ_PACK", KIZ_PACK);
            Utils.AddNode(root, "KIZ_PACK_SGTIN", KIZ_PACK_SGTIN);
            // These three GUIDs are skipped when they equal Guid.Empty, so their nodes may be
            // absent, while every field above is always written.
            if (ID_KIZ_GLOBAL != Guid.Empty) Utils.AddNode(root, "ID_KIZ_GLOBAL", ID_KIZ_GLOBAL);
            if (ID_KIZ_PACK_GLOBAL != Guid.Empty) Utils.AddNode(root, "ID_KIZ_PACK_GLOBAL", ID_KIZ_PACK_GLOBAL);
            if (ID_KIZ_PARENT != Guid.Empty) Utils.AddNode(root, nameof(ID_KIZ_PARENT), ID_KIZ_PARENT);

            //Коллекция КИЗ
            foreach (var kiz in Kiz)
            {
                // Each marking entry writes itself into its own KIZ_ITEM node returned by AddNode;
                // an empty Kiz list yields no KIZ_ITEM nodes.
                kiz.ToXml(Utils.AddNode(root, "KIZ_ITEM"));
            }
        }

        #region Переменные для КИЗ

        [TableField]
        public bool IS_KIZ { get; set; } = default(bool);

        [TableField]
        public bool IS_KIZ_READY { get; set; } = default(bool);

        [TableField]
        public bool IS_KIZ_SSCC { get; set; } = default(bool);

        [TableField]
        public int KIZ_NUMERATOR { get; set; } = default(int);
        [TableField]
        public int KIZ_DENOMINATOR { get; set; } = default(int);
        /// <summary>
        /// True when the two counts differ: 1 of 10 gives true, 10 of 10 gives false, and the 0/0
        /// defaults give false.
        /// </summary>
        public bool IsKizDisassembled => KIZ_NUMERATOR != KIZ_DENOMINATOR;

        [TableField]
        public string KIZ { get; set; }

        [TableField]
        public string KIZ_PACK { get; set; }

        [TableField]
        public string KIZ_SGTIN { get; set; }

        [TableField]
        public string KIZ_PACK_SGTIN { get; set; }

        /// <summary>
        /// Not a [TableField] and not copied by the copy constructor.
        /// </summary>
        public decimal KIZ_REMAIN { get; set; }

        [TableField]
        public Guid ID_KIZ_GLOBAL { get; set; }

        [TableField]
        public Guid ID_KIZ_PACK_GLOBAL { get; set; }

        [TableField]
        public Guid ID_KIZ_PARENT { get; set; }

        [TableField]
        public Guid ID_LOT_GLOBAL { get; set; }

        [TableField]
        public Guid ID_KIZ_LOT_INPUT { get; set; }

        /// <summary>
        /// With IS_KIZ set, sums the entries' QUANTITY after truncating each one to int, so 1.5 and
        /// 2.7 give 1 + 2 = 3 and an empty list gives 0; otherwise QUANTITY is truncated, so 4.9
        /// gives 4.
        /// </summary>
        public int KIZ_SCAN_QTY => IS_KIZ ? Kiz.Sum(x => (int)x.QUANTITY) : (int)QUANTITY;

        public string KIZ_BOX { get; set; }
        #endregion


        #region Kiz
        public bool IS_WEIGHT { get; set; }

        /// <summary>
        /// Maps the marking item id onto the table key, so setting it through the interface changes
        /// ID_ACT_DISASSEMBLING_ITEM_GLOBAL.
        /// </summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM { get => ID_ACT_DISASSEMBLING_ITEM_GLOBAL; set => ID_ACT_DISASSEMBLING_ITEM_GLOBAL = value; }

        /// <summary>
        /// Marking reads and writes the source-side QUANTITY_FROM, not QUANTITY.
        /// </summary>
        decimal ISimpleKizEntity.QUANTITY { get => QUANTITY_FROM; set => QUANTITY_FROM = value; }

        /// <summary>
        /// After the copy, the clone gets its own validator and a new list holding the same KizItem
        /// objects: adding or removing entries on one list leaves the other alone, but the entries
        /// themselves stay shared.
        /// </summary>
        ACT_DISASSEMBLING_ITEM ICloneable<ACT_DISASSEMBLING_ITEM>.Clone()
        {
            var baseClone = Kz.Ext.MemberwiseCopy(this);
            baseClone.objectValidator = new ItemValidator(baseClone);
            baseClone._kiz = new List<KizItem>(_kiz);
            return baseClone;
        }

        #region Поля для подбора сертификата
        public string MNN { get; set; }
        public string DOSAGE { get; set; }
        #endregion
        #endregion

        private ValidationHandler handler;
        ValidationHandler IValidatableItem.ValidationHandler { get => handler; set => handler = value; }
        /// <summary>
        /// Reports the goods name as the item's text for validation.
        /// </summary>
        string IValidatableItem.ItemText { get => GOODS_NAME; }

        private ItemValidator objectValidator;
        public ItemValidator Validator { get { return objectValidator; } }

        /// <summary>
        /// Routes the base Clone through the typed clone, so both calls produce the same kind of
        /// copy.
        /// </summary>
        public override object Clone()
        {
            return (this as ICloneable<ACT_DISASSEMBLING_ITEM>).Clone();
        }

        /// <summary>
        /// Equality rests only on goods, source lot, both scaling ratios, document and table data.
        /// Two items that differ only in QUANTITY, prices, ID_LOT_TO or their GUIDs compare equal,
        /// and a null argument or one of another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {

            var item = obj as ACT_DISASSEMBLING_ITEM;

            if (item == null) return false;

            bool compareResult =
                   item.ID_GOODS == ID_GOODS
                && item.ID_LOT_FROM == ID_LOT_FROM
                && item.ID_SCALING_RATIO_FROM == ID_SCALING_RATIO_FROM
                && item.ID_SCALING_RATIO_TO == ID_SCALING_RATIO_TO
                && item.ID_DOCUMENT == ID_DOCUMENT
                && item.ID_TABLE_DATA == ID_TABLE_DATA;

            return compareResult;
        }

        /// <summary>
        /// Both IDataErrorInfo members forward to the validator: this one by column name, and Error
        /// for the whole item.
        /// </summary>
        string IDataErrorInfo.this[string columnName] { get { return objectValidator[columnName]; } }

        string IDataErrorInfo.Error
        {
            get
            {
                return objectValidator.Error;
            }
        }

        decimal IReserveDocItem.ACCESSIBLE
        {
            get
            {
                return Accessible;
            }
            set
            {
                Accessible = value;
            }
        }

        /// <summary>
        /// Reservation sees the source side: lot ID_LOT_FROM and quantity QUANTITY_FROM.
        /// </summary>
        long IReserveDocItem.ID_LOT => ID_LOT_FROM;
        decimal IReserveDocItem.QUANTITY => QUANTITY_FROM;

        /// <summary>
        /// These are constant values, so the item supplies no reserve document id and no KIZ id
        /// through IReserveDocItem, whatever its own ID_KIZ_GLOBAL holds.
        /// </summary>
        Guid IReserveDocItem.IdReserveDoc => Guid.Empty;

        Guid? IReserveDocItem.ID_KIZ_GLOBAL => null;

        /// <summary>
        /// Read through NUMERATOR and DENOMINATOR, with 0 replaced by 1; within this class only the
        /// copy constructor assigns them.
        /// </summary>
        private int numerator;

        private int denominator;

        #region IBalanceOffBalance
        /// <summary>
        /// Flag behind IBalanceOffBalance; it is stored as a table field but not written by ToXml.
        /// </summary>
        protected bool off_balance = false;
        [TableField]
        public bool OFF_BALANCE
        {
            get { return off_balance; }
            set { off_balance = value; }
        }
        #endregion
    }
}
