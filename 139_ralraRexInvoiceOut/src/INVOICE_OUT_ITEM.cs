using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Строка расходной накладной: партия, количество и цены продажи. Загружается из
    /// MV_INVOICE_OUT_ITEM (поля с TableField), сохраняется узлом ITEMS в XML накладной.
    /// Цены продажи и поставщика хранятся с НДС: PRICE_SAL включает PVAT_SAL, PRICE_SUP - PVAT_SUP.
    /// </summary>
    [Serializable]
    public class INVOICE_OUT_ITEM : IValidatableItem
        , IRequestDocItem
        , IReserveDocItem
        , IContractsGoodsDocItem
        , IKizEntity
    {
        private List<KizItem> _kiz = new List<KizItem>();
        private Dictionary<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> _requestOperational2DocumentItemDict =
            new Dictionary<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM>();

        #region Поля строки

        [TableKeyField]
        public long ID_INVOICE_OUT_ITEM { get; set; }

        /// <summary>
        /// Новая строка сразу получает свой глобальный id.
        /// </summary>
        [TableField]
        public Guid ID_INVOICE_OUT_ITEM_GLOBAL { get; set; } = Guid.NewGuid();

        [TableField]
        public Guid ID_INVOICE_OUT_GLOBAL { get; set; }

        [TableField]
        public long ID_LOT { get; set; }

        [TableField]
        public Guid ID_LOT_GLOBAL { get; set; }

        [TableField]
        public long ID_STORE { get; set; }

        [TableField]
        public long ID_GOODS { get; set; }

        [TableField]
        public Guid ID_GOODS_CLASSIFIER { get; set; }

        [TableField]
        public string GOODS_NAME { get; set; }

        [TableField]
        public string GOODS_CODE { get; set; }

        [TableField]
        public string SERIES_NUMBER { get; set; }

        [TableField]
        public DateTime BEST_BEFORE { get; set; }

        [TableField]
        public DateTime LOT_DOC_DATE { get; set; }

        [TableField]
        public decimal QUANTITY { get; set; }

        /// <summary>
        /// Остаток партии, доступный строке.
        /// </summary>
        [TableField]
        public decimal REMAINS { get; set; }

        [TableField]
        public int NUMERATOR { get; set; } = 1;

        [TableField]
        public int DENOMINATOR { get; set; } = 1;

        [TableField]
        public decimal PRICE_SUP { get; set; }

        [TableField]
        public decimal PVAT_SUP { get; set; }

        [TableField]
        public decimal VAT_SUP { get; set; }

        [TableField]
        public decimal SUM_SUP_NO_VAT { get; set; }

        [TableField]
        public decimal PRICE_SAL { get; set; }

        [TableField]
        public decimal PVAT_SAL { get; set; }

        [TableField]
        public decimal VAT_SAL { get; set; }

        [TableField]
        public decimal ADPRICE_SAL { get; set; }

        [TableField]
        public decimal PRICE_NET { get; set; }

        [TableField]
        public Guid ID_DOCUMENT_RESERVED { get; set; }

        /// <summary>
        /// Name of the document that reserved the lot (the invoice's base document), shown on the line.
        /// </summary>
        public string DOCUMENT_RESERVED { get; set; }

        /// <summary>
        /// What the reserve of the line's lot still holds for this invoice.
        /// </summary>
        public decimal REMAINS_RESERVE { get; set; }

        /// <summary>
        /// Sale price and VAT of the line in its reserving document (INVOICE_OUT_BL.GetReservedPrice).
        /// </summary>
        public decimal RESERVE_PRICE_SAL { get; set; }

        public decimal RESERVE_VAT_SAL { get; set; }

        /// <summary>
        /// Sale price, VAT and markup of the lot itself (INVOICE_OUT_BL.GetLotPrice).
        /// </summary>
        public decimal LOT_PRICE_SAL { get; set; }

        public decimal LOT_VAT_SAL { get; set; }

        public decimal LOT_ADPRICE_SAL { get; set; }

        /// <summary>
        /// The sale price before the invoice's discount: the discount is taken from it
        /// (InvoiceOutForm.RecalcInvoiceOutItem).
        /// </summary>
        public decimal LOT_PRICE { get; set; }

        /// <summary>
        /// Supplier's price without VAT per unit.
        /// </summary>
        [TableField]
        public decimal PRICE_SUP_NO_VAT { get; set; }

        /// <summary>
        /// The operational request (and its line) the line is picked for, before the link goes into
        /// REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.
        /// </summary>
        public Guid ID_REQUEST_OPERATIONAL_GLOBAL { get; set; }

        public Guid ID_REQUEST_OPERATIONAL_ITEM_GLOBAL { get; set; }

        /// <summary>
        /// The lot's barcode label was printed.
        /// </summary>
        [TableField]
        public bool IS_PRINTED_LOT { get; set; }

        /// <summary>
        /// Protect code of the goods: a line that has one is added only once the user confirms it.
        /// </summary>
        [TableField]
        public string PROTECT_CODE { get; set; }

        [TableField]
        public Guid ID_CONTRACTS_GOODS_GLOBAL { get; set; }

        [TableField]
        public bool IN_DRUG { get; set; }

        [TableField]
        public bool IS_WEIGHT { get; set; }

        [TableField]
        public bool IS_KIZ { get; set; }

        [TableField]
        public int KIZ_NUMERATOR { get; set; } = 1;

        [TableField]
        public int KIZ_DENOMINATOR { get; set; } = 1;

        /// <summary>
        /// Сумма НДС продажи по строке (строки, собранные из оптовых заявок).
        /// </summary>
        public decimal PSUM_SAL { get; set; }

        /// <summary>
        /// Сумма продажи по строке с НДС.
        /// </summary>
        public decimal SUM_SAL { get; set; }

        public decimal VAT_DISCOUNT { get; set; }

        public decimal SUM_DISCOUNT { get; set; }

        /// <summary>
        /// Строка оптовой заявки, из которой собрана строка; null - строка не из заявки.
        /// </summary>
        public Guid? ID_WHOLESALE_BID_ITEM { get; set; }

        #endregion

        /// <summary>
        /// Маркировки строки.
        /// </summary>
        public IList<KizItem> Kiz { get { return _kiz; } }

        /// <summary>
        /// Связи строки с операционными заявками, по id строки заявки.
        /// </summary>
        public Dictionary<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT
        {
            get { return _requestOperational2DocumentItemDict; }
            set { _requestOperational2DocumentItemDict = value ?? new Dictionary<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM>(); }
        }

        #region Xml

        /// <summary>
        /// Пишет строку в узел ITEMS накладной; каждая маркировка - отдельный узел ITEM_KIZ_LIST.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root, Guid id_user_global)
        {
            Utils.AddNode(root, "ID_INVOICE_OUT_ITEM", ID_INVOICE_OUT_ITEM);
            Utils.AddNode(root, "ID_INVOICE_OUT_ITEM_GLOBAL", ID_INVOICE_OUT_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_INVOICE_OUT_GLOBAL", ID_INVOICE_OUT_GLOBAL);
            Utils.AddNode(root, "ID_LOT", ID_LOT);
            Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            Utils.AddNode(root, "QUANTITY", QUANTITY);
            Utils.AddNode(root, "PRICE_SAL", PRICE_SAL);
            Utils.AddNode(root, "PVAT_SAL", PVAT_SAL);
            Utils.AddNode(root, "VAT_SAL", VAT_SAL);
            Utils.AddNode(root, "ADPRICE_SAL", ADPRICE_SAL);
            Utils.AddNode(root, "PRICE_NET", PRICE_NET);
            Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", ID_CONTRACTS_GOODS_GLOBAL);
            Utils.AddNode(root, "PSUM_SAL", PSUM_SAL);
            Utils.AddNode(root, "SUM_SAL", SUM_SAL);
            Utils.AddNode(root, "VAT_DISCOUNT", VAT_DISCOUNT);
            Utils.AddNode(root, "SUM_DISCOUNT", SUM_DISCOUNT);
            if (ID_WHOLESALE_BID_ITEM.HasValue)
                Utils.AddNode(root, "ID_WHOLESALE_BID_ITEM", ID_WHOLESALE_BID_ITEM.Value);
            if (ID_DOCUMENT_RESERVED != Guid.Empty)
                Utils.AddNode(root, "ID_DOCUMENT_RESERVED", ID_DOCUMENT_RESERVED);
            Utils.AddNode(root, "ID_USER_GLOBAL", id_user_global);

            foreach (KizItem item in _kiz)
            {
                XmlNode itemNode = Utils.AddNode(root, "ITEM_KIZ_LIST");
                Utils.AddNode(itemNode, "ID_KIZ_GLOBAL", item.ID_KIZ_GLOBAL);
                Utils.AddNode(itemNode, "ID_LOT_GLOBAL", item.ID_LOT_GLOBAL);
                Utils.AddNode(itemNode, "ID_KIZ_ITEM_GLOBAL", item.ID_KIZ_ITEM_GLOBAL);
                Utils.AddNode(itemNode, "KIZ", item.KIZ);
                Utils.AddNode(itemNode, "QUANTITY", item.QUANTITY);
            }
        }

        #endregion

        /// <summary>
        /// Переносит значения строки (партия, цены, остаток) в target. Ключи target, его маркировки
        /// и связи с заявками остаются его собственными.
        /// </summary>
        public void CopyTo(INVOICE_OUT_ITEM target)
        {
            target.ID_LOT = ID_LOT;
            target.ID_LOT_GLOBAL = ID_LOT_GLOBAL;
            target.ID_STORE = ID_STORE;
            target.ID_GOODS = ID_GOODS;
            target.ID_GOODS_CLASSIFIER = ID_GOODS_CLASSIFIER;
            target.GOODS_NAME = GOODS_NAME;
            target.GOODS_CODE = GOODS_CODE;
            target.SERIES_NUMBER = SERIES_NUMBER;
            target.BEST_BEFORE = BEST_BEFORE;
            target.LOT_DOC_DATE = LOT_DOC_DATE;
            target.QUANTITY = QUANTITY;
            target.REMAINS = REMAINS;
            target.NUMERATOR = NUMERATOR;
            target.DENOMINATOR = DENOMINATOR;
            target.PRICE_SUP = PRICE_SUP;
            target.PVAT_SUP = PVAT_SUP;
            target.VAT_SUP = VAT_SUP;
            target.SUM_SUP_NO_VAT = SUM_SUP_NO_VAT;
            target.PRICE_SAL = PRICE_SAL;
            target.PVAT_SAL = PVAT_SAL;
            target.VAT_SAL = VAT_SAL;
            target.ADPRICE_SAL = ADPRICE_SAL;
            target.PRICE_NET = PRICE_NET;
            target.IN_DRUG = IN_DRUG;
            target.IS_WEIGHT = IS_WEIGHT;
            target.IS_KIZ = IS_KIZ;
            target.KIZ_NUMERATOR = KIZ_NUMERATOR;
            target.KIZ_DENOMINATOR = KIZ_DENOMINATOR;
            target.PSUM_SAL = PSUM_SAL;
            target.SUM_SAL = SUM_SAL;
            target.VAT_DISCOUNT = VAT_DISCOUNT;
            target.SUM_DISCOUNT = SUM_DISCOUNT;
            target.ID_DOCUMENT_RESERVED = ID_DOCUMENT_RESERVED;
            target.ID_CONTRACTS_GOODS_GLOBAL = ID_CONTRACTS_GOODS_GLOBAL;
            target.DOCUMENT_RESERVED = DOCUMENT_RESERVED;
            target.REMAINS_RESERVE = REMAINS_RESERVE;
            target.RESERVE_PRICE_SAL = RESERVE_PRICE_SAL;
            target.RESERVE_VAT_SAL = RESERVE_VAT_SAL;
            target.LOT_PRICE_SAL = LOT_PRICE_SAL;
            target.LOT_VAT_SAL = LOT_VAT_SAL;
            target.LOT_ADPRICE_SAL = LOT_ADPRICE_SAL;
            target.LOT_PRICE = LOT_PRICE;
            target.PRICE_SUP_NO_VAT = PRICE_SUP_NO_VAT;
            target.ID_REQUEST_OPERATIONAL_GLOBAL = ID_REQUEST_OPERATIONAL_GLOBAL;
            target.ID_REQUEST_OPERATIONAL_ITEM_GLOBAL = ID_REQUEST_OPERATIONAL_ITEM_GLOBAL;
            target.IS_PRINTED_LOT = IS_PRINTED_LOT;
            target.PROTECT_CODE = PROTECT_CODE;
        }

        #region IValidatableItem Members

        [NonSerialized]
        private ItemValidator _validator;

        [NonSerialized]
        private ValidationHandler _validationHandler;

        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        /// <summary>
        /// Проверки строки; создаётся при первом обращении и связан с этой строкой.
        /// </summary>
        public ItemValidator Validator
        {
            get { return _validator ?? (_validator = new ItemValidator(this)); }
        }

        public string ItemText
        {
            get { return GOODS_NAME; }
        }

        #endregion

        #region IRequestDocItem Members

        long IRequestDocItem.IdGoods { get { return ID_GOODS; } }

        decimal IRequestDocItem.Quantity { get { return QUANTITY; } }

        Guid IRequestDocItem.IdGoodsClassifier { get { return ID_GOODS_CLASSIFIER; } }

        #endregion

        #region IReserveDocItem Members

        Guid? IReserveDocItem.ID_KIZ_GLOBAL { get { return null; } }

        Guid IReserveDocItem.IdReserveDoc { get { return ID_DOCUMENT_RESERVED; } }

        decimal IReserveDocItem.ACCESSIBLE
        {
            get { return REMAINS; }
            set { REMAINS = value; }
        }

        #endregion

        #region IContractsGoodsDocItem Members

        decimal IContractsGoodsDocItem.PRICE { get { return PRICE_SAL; } }

        void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods)
        {
            // null отвязывает строку от товара договора.
            ID_CONTRACTS_GOODS_GLOBAL = goods == null ? Guid.Empty : goods.ID_CONTRACTS_GOODS_GLOBAL;
        }

        #endregion

        #region ISimpleKizEntity Members

        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get { return ID_INVOICE_OUT_ITEM_GLOBAL; }
            set { ID_INVOICE_OUT_ITEM_GLOBAL = value; }
        }

        #endregion
    }
}
