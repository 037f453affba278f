/*
 * Represents one document line: goods, a source lot (ID_LOT_FROM) and a target lot (ID_LOT_TO),
 * quantities, supplier and sale prices, VAT figures and KIZ data. The explicit interface members
 * are views over the same backing fields, so a value written through IReserveDocItem or
 * ISimpleKizEntity also changes the matching public property. Validation errors come from an
 * ItemValidator bound to the instance, and Clone and ShallowCopy build a new one for each copy.
 * ToXml writes a fixed set of fields plus one ITEM_KIZ_LIST node per Kiz entry. SetUnKizAndUpdate
 * marks the item UNKIZ and then clears IS_KIZ.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.BusinessObjects;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.Request.Client;
using ralraRex.Request.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.Movement.BusinessObjects
{
    public class MOVEMENT_ITEM : IValidatableItem, ITableEditorItem,IDataErrorInfo,IRequestDocItem,IReserveDocItem,IBalanceOffBalance, IGosContractDocItem, IKizEntity, ISimpleKizEntity, ICloneable<MOVEMENT_ITEM>, IKizOrigin, IContractsGoodsDocItem, ILotInfo

    {
        /// <summary>
        /// Backing list for Kiz. ToXml writes one ITEM_KIZ_LIST node per entry and KIZ_QUANTITY
        /// reports its count. Clone gives the copy a new list holding the same entries, so adding
        /// or removing entries on the clone leaves this item's list alone.
        /// </summary>
        private List<KizItem> _kiz = new List<KizItem>();
        /// <summary>
        /// Backing list for KizOrigin. The property has no setter, so callers fill this one
        /// instance instead of replacing it.
        /// </summary>
        private List<KizItem> _kizOrigin = new List<KizItem>();

        private Guid _ID_MOVEMENT_ITEM_GLOBAL;
        private long _ID_LOT_FROM;
        private long _ID_LOT_TO;
        private long _ID_GOODS;
        private string _GOODS_NAME;
        private string _PRODUCER_NAME;
        private decimal _QUANTITY;
        private string _UNIT_NAME;
        /// <summary>
        /// Shared by the public ACCESSIBLE property and IReserveDocItem.ACCESSIBLE, so a value
        /// written through the interface is the value the item shows.
        /// </summary>
        private decimal _ACCESSIBLE;
        private decimal _PRICE_SUPPLIER;
        private decimal _PRICE_SUPPLIER_VAT;
        private decimal _PRICE_PRODUCER;
        private decimal _PRICE_SALE;
        private string _TAX_TYPE_NAME;
        private string _INVOICE_SOURCE;
        private string _LOT_NAME;
        private string _SERIES_NUMBER;
        private DateTime _BEST_BEFORE;
        private bool _IS_PRINTED_LOT;
        private long _ID_STORE_FROM;
        private int _NUMERATOR;
        private int _DENOMINATOR;
        private bool _IMPORTANT;
        private decimal _SUPPLIER_ADPRICE;
        private bool _SUPPLIER_USE_VAT;
        private decimal _SUPPLIER_VAT;
        private decimal _GOODS_VAT;
        private decimal _REGISTER_PRICE;
        private decimal _MAX_PRICE_SAL;
        private string _GOODS_KIND;
        private DateTime _LOT_DOC_DATE;
        private bool _OFF_BALANCE;
        private Guid _ID_GOODS_CLASSIFIER;
        private string _GOODS_CODE;
        private decimal _PRICE_VAT_SALE;
        /// <summary>
        /// Guid.Empty here means there is no KIZ id: ToXml then leaves out ID_KIZ_GLOBAL, and
        /// IReserveDocItem.ID_KIZ_GLOBAL returns null.
        /// </summary>
        private Guid _ID_KIZ_GLOBAL;
        private string _KIZ_BARCODE;

        [DataProperty]
        public bool IS_PERSONAL_ORDER { get; set; }

        [DataProperty]
        public Guid ID_GOODS_CLASSIFIER
        {
            get { return _ID_GOODS_CLASSIFIER; }
            set { _ID_GOODS_CLASSIFIER = value; }
        }


        [DataProperty]
        [XmlProperty]
        public Guid ID_MOVEMENT_ITEM_GLOBAL
        {
            get { return _ID_MOVEMENT_ITEM_GLOBAL; }
            set { _ID_MOVEMENT_ITEM_GLOBAL = value; }
        }
        [XmlProperty]
        [DataProperty]
        public long ID_LOT_FROM
        {
            get { return _ID_LOT_FROM; }
            set { _ID_LOT_FROM = value; }
        }
        [DataProperty]
        public long ID_LOT_TO
        {
            get { return _ID_LOT_TO; }
            set { _ID_LOT_TO = value; }
        }

        /// <summary>
        /// Takes the goods id only when LotIdGosContractGoods is empty and goods is given; in every
        /// other case the item's id is cleared. For example, with LotIdGosContractGoods empty and
        /// goods non-null, IdGosContractGoods becomes goods.ID_GOS_CONTRACT_GOODS. With
        /// LotIdGosContractGoods set, it becomes Guid.Empty whatever goods holds.
        /// </summary>
        void IGosContractDocItem.Bind(GOS_CONTRACT contract, GOS_CONTRACT_GOODS goods)
        {
            IdGosContractGoods = LotIdGosContractGoods != Guid.Empty || goods == null ? Guid.Empty : goods.ID_GOS_CONTRACT_GOODS;
        }

        Guid IGosContractDocItem.ID_GOS_CONTRACT_GOODS
        {
            get { return IdGosContractGoods; }
        }
        [XmlProperty]
        [DataProperty]
        public long ID_GOODS
        {
            get { return _ID_GOODS; }
            set { _ID_GOODS = value; }
        }
        [GosContractDocItemProperty(GosContractDocItemPropertyKind.Name)]
        [ContractsDocItem(ContractsDocItemField.Name)]
        [DataProperty]
        [RequestDocItem(RequestDocItemField.Name)]
        public string GOODS_NAME
        {
            get { return _GOODS_NAME; }
            set { _GOODS_NAME = value; }
        }
        [DataProperty]
        public string PRODUCER_NAME
        {
            get { return _PRODUCER_NAME; }
            set { _PRODUCER_NAME = value; }
        }
        [GosContractDocItemProperty(GosContractDocItemPropertyKind.QTY)]
        [DataProperty]
        [XmlProperty]
        [ContractsDocItem(ContractsDocItemField.QTY)]
        public decimal QUANTITY
        {
            get { return _QUANTITY; }
            set { _QUANTITY = value; }
        }
        [DataProperty]
        public string UNIT_NAME
        {
            get { return _UNIT_NAME; }
            set { _UNIT_NAME = value; }
        }
        [DataProperty]
        [EqualityIgnore]
        public decimal ACCESSIBLE
        {
            get { return _ACCESSIBLE; }
            set { _ACCESSIBLE = value; }
        }
        [DataProperty]
        public decimal PRICE_SUPPLIER
        {
            get { return _PRICE_SUPPLIER; }
            set { _PRICE_SUPPLIER = value; }
        }
        [DataProperty]
        public decimal PRICE_SUPPLIER_VAT
        {
            get { return _PRICE_SUPPLIER_VAT; }
            set { _PRICE_SUPPLIER_VAT = value; }
        }
        [DataProperty]
        public decimal PRICE_PRODUCER
        {
            get { return _PRICE_PRODUCER; }
            set { _PRICE_PRODUCER = value; }
        }
        [GosContractDocItemProperty(GosContractDocItemPropertyKind.Price)]
        [DataProperty]
        [ContractsDocItem(ContractsDocItemField.Price)]
        public decimal PRICE_SALE
        {
            get { return _PRICE_SALE; }
            set { _PRICE_SALE = value; }
        }
        [DataProperty]
        public decimal PRICE_VAT_SALE
        {
            get { return _PRICE_VAT_SALE; }
            set { _PRICE_VAT_SALE = value; }
        }
        [DataProperty]
        public string TAX_TYPE_NAME
        {
            get { return _TAX_TYPE_NAME; }
            set { _TAX_TYPE_NAME = value; }
        }
        [DataProperty]
        public string INVOICE_SOURCE
        {
            get { return _INVOICE_SOURCE; }
            set { _INVOICE_SOURCE = value; }
        }
        [DataProperty]
        public string LOT_NAME
        {
            get { return _LOT_NAME; }
            set { _LOT_NAME = value; }
        }
        [DataProperty]
        public string SERIES_NUMBER
        {
            get { return _SERIES_NUMBER; }
            set { _SERIES_NUMBER = value; }
        }
        [DataProperty]
        public DateTime BEST_BEFORE
        {
            get { return _BEST_BEFORE; }
            set { _BEST_BEFORE = value; }
        }

        [DataProperty]
        public DateTime LOT_DOC_DATE
        {
            get { return _LOT_DOC_DATE; }
            set { _LOT_DOC_DATE = value; }
        }

        /// <summary>
        /// Supplier totals are worked out on each read as unit price times QUANTITY. For example,
        /// PRICE_SUPPLIER 12.50 and QUANTITY 4 give SUM_SUPPLIER 50.00.
        /// </summary>
        public decimal SUM_SUPPLIER
        {
            get { return _PRICE_SUPPLIER * _QUANTITY; }
        }
        public decimal SUM_SUPPLIER_VAT
        {
            get { return _PRICE_SUPPLIER_VAT * _QUANTITY; }
        }
        /// <summary>
        /// The retail sums treat PRICE_SALE as the price including VAT and PRICE_VAT_SALE as the
        /// VAT part of it. With PRICE_SALE 110, PRICE_VAT_SALE 10 and QUANTITY 2, SUM_RETAIL is
        /// 200, SUM_RETAIL_VAT is 220 and SUM_VAT_RETAIL is 20.
        /// </summary>
        public decimal SUM_RETAIL
        {
            get { return (_PRICE_SALE - _PRICE_VAT_SALE) * _QUANTITY; }
        }
        public decimal SUM_RETAIL_VAT
        {
            get { return _PRICE_SALE * _QUANTITY; }
        }
        public decimal SUM_VAT_RETAIL
        {
            get { return _PRICE_VAT_SALE * _QUANTITY; }
        }
        [DataProperty]
        public bool IS_PRINTED_LOT
        {
            get { return _IS_PRINTED_LOT; }
            set { _IS_PRINTED_LOT = value; }
        }
        [DataProperty]
        public long ID_STORE_FROM
        {
            get { return _ID_STORE_FROM; }
            set { _ID_STORE_FROM = value; }
        }

        [DataProperty]
        public int NUMERATOR
        {
            get { return _NUMERATOR; }
            set { _NUMERATOR = value; }
        }

        [DataProperty]
        public int DENOMINATOR
        {
            get { return _DENOMINATOR; }
            set { _DENOMINATOR = value; }
        }

        /// <summary>
        /// The IGosContractDocItem views pass QUANTITY and PRICE_SALE through unchanged, with no
        /// NUMERATOR/DENOMINATOR scaling.
        /// </summary>
        decimal IGosContractDocItem.QTY
        {
            get { return QUANTITY; }
        }

        decimal IGosContractDocItem.PRICE
        {
            get { return PRICE_SALE; }
        }


        [DataProperty]
        public bool IMPORTANT
        {
            get { return _IMPORTANT; }
            set { _IMPORTANT = value; }
        }

        [DataProperty]
        public decimal SUPPLIER_ADPRICE
        {
            get { return _SUPPLIER_ADPRICE; }
            set { _SUPPLIER_ADPRICE = value; }
        }

        [DataProperty]
        public bool SUPPLIER_USE_VAT
        {
            get { return _SUPPLIER_USE_VAT; }
            set { _SUPPLIER_USE_VAT = value; }
        }

        [DataProperty]
        public decimal SUPPLIER_VAT
        {
            get { return _SUPPLIER_VAT; }
            set { _SUPPLIER_VAT = value; }
        }

        [DataProperty]
        public decimal GOODS_VAT
        {
            get { return _GOODS_VAT; }
            set { _GOODS_VAT = value; }
        }

        [DataProperty]
        public decimal REGISTER_PRICE
        {
            get { return _REGISTER_PRICE; }
            set { _REGISTER_PRICE = value; }
        }

        [DataProperty]
        public decimal MAX_PRICE_SAL
        {
            get { return _MAX_PRICE_SAL; }
            set { _MAX_PRICE_SAL = value; }
        }

        [DataProperty]
        public string GOODS_KIND
        {
            get { return _GOODS_KIND; }
            set { _GOODS_KIND = value; }
        }

        /// <summary>
        /// Stored under the column name ID_GOS_CONTRACT_GOODS. It is set by
        /// IGosContractDocItem.Bind, read back through IGosContractDocItem.ID_GOS_CONTRACT_GOODS,
        /// and written by ToXml only when it is not Guid.Empty.
        /// </summary>
        [DataProperty("ID_GOS_CONTRACT_GOODS")]
        [XmlProperty("ID_GOS_CONTRACT_GOODS")]
        [ralraRex.MetaData.Core.TableField("ID_GOS_CONTRACT_GOODS")]
        public System.Guid IdGosContractGoods { get; set; }
        /// <summary>
        /// When this is not empty, IGosContractDocItem.Bind clears IdGosContractGoods instead of
        /// taking the goods id.
        /// </summary>
        [DataProperty("LOT_ID_GOS_CONTRACT_GOODS")]
        [ralraRex.MetaData.Core.TableField("LOT_ID_GOS_CONTRACT_GOODS")]
        public System.Guid LotIdGosContractGoods { get; set; }

        [DataProperty, XmlProperty]
        public long ID_AUCTION_ORDER { get; set; }

        /// <summary>
        /// Not a DataProperty. ToXml writes it only when it is not null or whitespace.
        /// </summary>
        public string ROBOT_GTIN { get; set; }

        /// <summary>
        /// The item's text is the goods name, read straight from the backing field.
        /// </summary>
        public string ItemText
        {
            get { return _GOODS_NAME; }
        }
        private ItemValidator objectValidator;
        /// <summary>
        /// The validator is created over this instance, and Error and the string indexer forward to
        /// it. Each copy needs its own validator, which is why Clone and ShallowCopy both build
        /// one.
        /// </summary>
        public MOVEMENT_ITEM()
        {
            objectValidator = new ItemValidator(this);
        }

        private ValidationHandler handler;
        public ValidationHandler ValidationHandler
        {
            get { return handler; }
            set { handler = value; }
        }

        public ItemValidator Validator
        {
            get { return objectValidator; }
        }
        /// <summary>
        /// These are the IDataErrorInfo members: Error gives the message for the whole item and the
        /// indexer gives the message for one column name, both taken from objectValidator.
        /// </summary>
        public string Error { get { return objectValidator.Error; } }
        public string this[string columnName]
        {
            get { return objectValidator[columnName]; }
        }

        long IRequestDocItem.IdGoods
        {
            get { return ID_GOODS; }
        }

        /// <summary>
        /// The quantity given to request logic is QUANTITY scaled by NUMERATOR/DENOMINATOR. A zero
        /// on either side is treated as 1, so an unset ratio never divides by zero. For example,
        /// QUANTITY 3, NUMERATOR 1 and DENOMINATOR 10 give 3 * 1 / 10 = 0.3; with both at 0 the
        /// result stays 3.
        /// </summary>
        decimal IRequestDocItem.Quantity
        {
            get { return QUANTITY * (NUMERATOR == 0 ? 1 : NUMERATOR) / (DENOMINATOR == 0 ? 1 : DENOMINATOR); }
        }

        Guid IRequestDocItem.IdGoodsClassifier
        {
            get { return ID_GOODS_CLASSIFIER; }
        }


        /// <summary>
        /// Reads and writes _ACCESSIBLE, the same field behind the public ACCESSIBLE.
        /// </summary>
        decimal IReserveDocItem.ACCESSIBLE
        {
            get { return _ACCESSIBLE; }
            set { _ACCESSIBLE = value; }
        }

        /// <summary>
        /// Reserve logic sees the source lot ID_LOT_FROM together with the unscaled QUANTITY.
        /// </summary>
        long IReserveDocItem.ID_LOT
        {
            get { return _ID_LOT_FROM; }
        }

        decimal IReserveDocItem.QUANTITY
        {
            get { return _QUANTITY; }
        }

        /// <summary>
        /// Always Guid.Empty: the item gives no reserve document id of its own.
        /// </summary>
        Guid IReserveDocItem.IdReserveDoc
        {
            get { return Guid.Empty; }
        }

        [DataProperty]
        public bool OFF_BALANCE
        {
            get { return _OFF_BALANCE; }
            set { _OFF_BALANCE = value; }
        }

        [DataProperty]
        public string GOODS_CODE
        {
            get { return _GOODS_CODE; }
            set { _GOODS_CODE = value; }
        }

        [DataProperty]
        public bool IS_WEIGHT { get; set; }

        #region KIZ

        [DataProperty]
        public string BOX_PACKING_NUMBER { get; set; }

        [DataProperty, XmlProperty]
        public bool IS_KIZ { get; set; }

        [DataProperty]
        public bool LOT_FROM_IS_KIZ { get; set; }

        [DataProperty, XmlProperty]
        public bool IS_KIZ_READY { get; set; }

        [DataProperty, XmlProperty]
        public bool IS_KIZ_SSCC { get; set; }

        [DataProperty, XmlProperty]
        public int KIZ_NUMERATOR { get; set; }

        [DataProperty, XmlProperty]
        public int KIZ_DENOMINATOR { get; set; }

        /// <summary>
        /// True whenever the two KIZ counts differ, for example KIZ_NUMERATOR 1 and KIZ_DENOMINATOR
        /// 2. It is false when they are equal, including when both are left at 0.
        /// </summary>
        public bool IsKizDisassembled { get { return KIZ_NUMERATOR != KIZ_DENOMINATOR; } }


        [DataProperty, XmlProperty]
        public string KIZ { get; set; }

        [DataProperty, XmlProperty]
        public string KIZ_SGTIN { get; set; }

        public decimal KIZ_REMAIN { get; set; }

        [DataProperty, XmlProperty]
        public Guid ID_LOT_GLOBAL { get; set; }


        [DataProperty, XmlProperty]
        public Guid ID_KIZ_LOT_INPUT { get; set; }

        [DataProperty, XmlProperty]
        public Guid ID_KIZ_GLOBAL
        {
            get { return _ID_KIZ_GLOBAL; }
            set { _ID_KIZ_GLOBAL = value; }
        }


        /// <summary>
        /// An alias of ID_MOVEMENT_ITEM_GLOBAL, so setting it through ISimpleKizEntity overwrites
        /// the item's own global id.
        /// </summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get => ID_MOVEMENT_ITEM_GLOBAL;
            set => ID_MOVEMENT_ITEM_GLOBAL = value;
        }

        /// <summary>
        /// Serialized under ITEM_KIZ_LIST, the same element name ToXml uses for each entry.
        /// </summary>
        [XmlProperty("ITEM_KIZ_LIST")]
        public IList<KizItem> Kiz { get { return _kiz; } }

        [DataProperty, IgnoreCopy]
        public IList<KizItem> KizOrigin { get { return _kizOrigin; } }


        /// <summary>
        /// After the Kz.Ext.MemberwiseCopy call, the copy gets a validator bound to itself, because
        /// a validator pointing at this item would report this item's errors. The copy also gets a
        /// new _kiz list holding the same KizItem objects. Adding or removing entries on the copy
        /// leaves this list alone, but edits to a shared entry show in both.
        /// </summary>
        MOVEMENT_ITEM ICloneable<MOVEMENT_ITEM>.Clone()
        {
            MOVEMENT_ITEM item = Kz.Ext.MemberwiseCopy(this);

            item.objectValidator = new ItemValidator(item);
            item._kiz = new List<KizItem>(_kiz);

            return item;

        }

        /// <summary>
        /// Turns Guid.Empty into null, so reserve code sees an unset KIZ id as absent.
        /// </summary>
        Guid? IReserveDocItem.ID_KIZ_GLOBAL => _ID_KIZ_GLOBAL == Guid.Empty ? null : (Guid?)_ID_KIZ_GLOBAL;

        #endregion

        #region КИЗ из клиента

        [DataProperty]
        public string KIZ_BARCODE
        {
            get { return _KIZ_BARCODE; }
            set { _KIZ_BARCODE = value; }
        }

        #endregion

        #region WSDL - работа с ИСМП
        [DataProperty]
        public long ID_SUPPLIER { get; set; }

        public string MNN { get; set; }
        public string DOSAGE { get; set; }

        [DataProperty, XmlProperty]
        public bool UNKIZ { get; set; }

        public GoodsManufacturingDateInfo GoodsManufacturingDateInfo { get; set; }
        public GOODS_UNKIZ_AGREED GoodsUnKizAgreed { get; set; }
        /// <summary>
        /// The number of Kiz entries, given as a decimal.
        /// </summary>
        public decimal KIZ_QUANTITY => _kiz.Count;
        #endregion
        #region Контракты 44/223
        private Guid id_contracts_goods_global;
        [TableField]
        public Guid ID_CONTRACTS_GOODS_GLOBAL
        {
            get { return id_contracts_goods_global; }
            set { id_contracts_goods_global = value; }
        }
        /// <summary>
        /// Null goods clears the binding to Guid.Empty. Unlike the IGosContractDocItem binding, no
        /// lot-level id is checked first.
        /// </summary>
        void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods)
        {
            id_contracts_goods_global = goods == null ? Guid.Empty : goods.ID_CONTRACTS_GOODS_GLOBAL;
        }

        Guid IContractsGoodsDocItem.ID_CONTRACTS_GOODS_GLOBAL
        {
            get { return ID_CONTRACTS_GOODS_GLOBAL; }
        }

        /// <summary>
        /// QUANTITY is passed here unscaled, with NUMERATOR and DENOMINATOR given separately.
        /// IRequestDocItem.Quantity, by contrast, applies the ratio itself. PRICE below maps to
        /// PRICE_SALE.
        /// </summary>
        decimal IContractsGoodsDocItem.QUANTITY
        {
            get { return QUANTITY; }
        }

        int IContractsGoodsDocItem.NUMERATOR
        {
            get { return NUMERATOR; }
        }

        int IContractsGoodsDocItem.DENOMINATOR
        {
            get { return DENOMINATOR; }
        }

        long IContractsGoodsDocItem.ID_GOODS
        {
            get { return ID_GOODS; }
        }

        string IContractsGoodsDocItem.GOODS_NAME
        {
            get { return GOODS_NAME; }
        }

        decimal IContractsGoodsDocItem.PRICE
        {
            get { return PRICE_SALE; }
        }

        #endregion Контракты 44/223

        #region Xml Serialization
        /// <summary>
        /// Writes child nodes under root. The ids, QUANTITY, UNIT_NAME, the store id, the
        /// contracts-goods id and UNKIZ are always written, and the optional values only when set.
        /// ID_CONTRACTS_GOODS_GLOBAL is written even when it is empty. One ITEM_KIZ_LIST node per
        /// Kiz entry follows.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            root.AddNode("ID_GOODS", ID_GOODS);
            root.AddNode("QUANTITY", QUANTITY);
            root.AddNode("ID_MOVEMENT_ITEM_GLOBAL", ID_MOVEMENT_ITEM_GLOBAL);
            root.AddNode("ID_LOT_FROM", ID_LOT_FROM);
            root.AddNode("ID_LOT_TO", ID_LOT_TO);
            root.AddNode("UNIT_NAME", UNIT_NAME);
            root.AddNode("ID_STORE_FROM", ID_STORE_FROM);
            root.AddNode("ID_CONTRACTS_GOODS_GLOBAL", ID_CONTRACTS_GOODS_GLOBAL);
            // Optional nodes are skipped at their default: IdGosContractGoods and ID_KIZ_GLOBAL
            // when Guid.Empty, ID_AUCTION_ORDER when 0, and ROBOT_GTIN when null or whitespace.
            if (IdGosContractGoods != Guid.Empty)
                root.AddNode("ID_GOS_CONTRACT_GOODS", IdGosContractGoods);
            if (ID_AUCTION_ORDER != 0)
                root.AddNode("ID_AUCTION_ORDER", ID_AUCTION_ORDER);

            if (ID_KIZ_GLOBAL != Guid.Empty)
                root.AddNode("ID_KIZ_GLOBAL", ID_KIZ_GLOBAL);
            

            root.AddNode("UNKIZ", UNKIZ);
            if (!string.IsNullOrWhiteSpace(ROBOT_GTIN))
                root.AddNode("ROBOT_GTIN", ROBOT_GTIN);

            // Each entry becomes its own repeated ITEM_KIZ_LIST child. The KizItem's
            // OPERATION_TYPE_NAME is written under the shorter name OP_TYPE. An empty list adds no
            // nodes.
            foreach (KizItem item in _kiz)
            {

                var itemNode = root.AddNode("ITEM_KIZ_LIST");
                itemNode.AddNode("ID_KIZ_GLOBAL", item.ID_KIZ_GLOBAL);
                itemNode.AddNode("ID_LOT_GLOBAL", item.ID_LOT_GLOBAL);
                itemNode.AddNode("ID_KIZ_ITEM_GLOBAL", item.ID_KIZ_ITEM_GLOBAL);
                itemNode.AddNode("STATE_OUTER", item.STATE_OUTER);
                itemNode.AddNode("OP_TYPE", item.OPERATION_TYPE_NAME);
                itemNode.AddNode("GTIN", item.GTIN);
                itemNode.AddNode("SGTIN", item.SGTIN);
                itemNode.AddNode("KIZ", item.KIZ);
                itemNode.AddNode("GTIN_SGTIN", item.GTIN_SGTIN);
                itemNode.AddNode("QUANTITY", item.QUANTITY);

            }

        }

        /// <summary>
        /// MemberwiseClone copies references, so the _kiz and _kizOrigin lists are shared with this
        /// item. Only the validator is replaced, so that the copy validates itself. Use Clone when
        /// the Kiz list must be independent.
        /// </summary>
        public MOVEMENT_ITEM ShallowCopy()
        {
            MOVEMENT_ITEM movement = (MOVEMENT_ITEM)MemberwiseClone();
            movement.objectValidator = new ItemValidator(movement);

            return movement;
        }
        #endregion

        #region работа с ИСМП
        /// <summary>
        /// The change goes one way only. UNKIZ true forces IS_KIZ to false, while UNKIZ false
        /// leaves IS_KIZ as it was instead of setting it back.
        /// </summary>
        public void UpdateKizStatus()
        {

            if (UNKIZ)
            {
                IS_KIZ = false;
            }
        }

        /// <summary>
        /// Writes ID_LOT_GLOBAL and GOODS_CODE, then lets GoodsManufacturingDateInfo add its own
        /// nodes to the same root. Without that info, only the two nodes are written.
        /// </summary>
        public void UnKizInfoToXml(XmlDocument doc, XmlNode root)
        {
            root.AddNode("ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            root.AddNode("GOODS_CODE", GOODS_CODE);

            var gmdInfo = GoodsManufacturingDateInfo;
            if (gmdInfo != null)
            {
                gmdInfo.ToXml(doc, root);
            }
        }

        /// <summary>
        /// The order matters: UNKIZ is set before UpdateKizStatus, which is what makes that call
        /// clear IS_KIZ. The info is stored for a later UnKizInfoToXml.
        /// </summary>
        public void SetUnKizAndUpdate(GoodsManufacturingDateInfo info)
        {
            UNKIZ = true;
            GoodsManufacturingDateInfo = info;
            UpdateKizStatus();
        }
        #endregion

        #region LotInfo
        /// <summary>
        /// The lot views refer to the source lot, through LOT_FROM_IS_KIZ and ID_LOT_FROM.
        /// </summary>
        bool ILotInfo.IsKiz => LOT_FROM_IS_KIZ;
        long ILotInfo.IdLot => this.ID_LOT_FROM;
        #endregion
    }

    /// <summary>
    /// Запись о каком документе идет речь
    /// </summary>
    public class KIZ_ITEM
    {
        /// <summary>
        /// Уникальный код документа, к которому приклеплен
        /// </summary>
        public Guid ID_DOCUMENT { get; set; }
        public Guid ID_DOCUMENT_ITEM { get; set; }
        public bool IS_READY { get; set; }
    }
}
