/*
 * Holds one row of an inventory sheet: the lot or goods, counted and accounting quantities,
 * supplier and retail prices, incoming document data and marking codes. The same object is handed
 * to pricing, marking, validation, grid binding and the series and certificate buttons. Each of
 * these sees it through explicit interface members that map the interface's names onto the row's
 * own fields, so a value set through any interface lands in the same field. Clone and the typed
 * clone produce copies, and ToXml writes the stored fields and each marking code as child nodes.
 */
namespace ralraRex.Inventory.Client.InventoryVed.New.BusinessObject
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlTypes;
    using System.Xml;
    using CommonEx.Base.Validation;
    using Kiz.Extensions;
    using Kiz.Extensions.Bases;
    using Kiz.Extensions.Markings;
    using MetaData.Core;
    using MetaData.Core.MetaGe;
    using MetaData.Server;
    using Pricing.Compilation;

    /// <summary>
    /// Строка инвентаризационной ведомости: партия или товар, учётный остаток и посчитанное
    /// количество, цены поставщика и розничные, приходные данные и коды маркировки. Ценообразование
    /// видит её через IPricingItem (свои имена SUP_*/PRICE_* отданы под именами интерфейса).
    /// </summary>
    public class INVENTORY_VED_ITEM : ITableEditorItem, ICloneable, IPricingItem, IValidatableItem, IDataErrorInfo,
        IKizEntity, ISimpleKizEntity, Kiz.Extensions.Bases.ICloneable<INVENTORY_VED_ITEM>,
        ralraRex.CommonEx.Series.New.BusinessObject.ISeriesItem, ralraRex.CommonEx.Series.New.BusinessObject.IRegCertItem
    {
        /// <summary>
        /// The row owns this list. Kiz hands it out directly, so codes that callers add are the
        /// ones ToXml writes.
        /// </summary>
        private List<KizItem> _kiz;
        /// <summary>
        /// Answers the IDataErrorInfo members and IValidatableItem.Validator.
        /// </summary>
        private ItemValidator _itemValidator;

        public INVENTORY_VED_ITEM()
        {
            // A 1/1 ratio is the default. These are the values IKizEntity reports as KIZ_NUMERATOR
            // and KIZ_DENOMINATOR.
            NUMERATOR = 1;
            DENOMINATOR = 1;
            // The validator is given this row, which is why the typed clone builds a new one for
            // each copy.
            _itemValidator = new ItemValidator(this);
            // A new row starts with an empty list, so it writes no KIZ nodes.
            _kiz = new List<KizItem>();
        }

        #region Идентификаторы

        /// <summary>
        /// Also exposed as ISimpleKizEntity.ID_DOCUMENT_ITEM. ToXml always writes it, even when it
        /// is empty.
        /// </summary>
        public Guid ID_INVENTORY_VED_ITEM_GLOBAL { get; set; }
        public Guid ID_INVENTORY_VED_GLOBAL { get; set; }
        public long ID_LOT { get; set; }
        public Guid ID_LOT_GLOBAL { get; set; }
        public long ID_GOODS { get; set; }
        public long ID_SCALING_RATIO { get; set; }
        public long ID_STORE { get; set; }
        public Guid ID_STORE_PLACE { get; set; }
        public long ID_SUPPLIER { get; set; }
        public long ID_COUNTRY { get; set; }
        public Guid ID_CONTRACT { get; set; }
        public Guid ID_GOSCONTRACT_FOR_SUPPLY { get; set; }
        public Guid ID_GOSCONTRACT_FOR_SERVICE { get; set; }

        #endregion

        #region Товар и партия

        public string GOODS_NAME { get; set; }
        public string CODE_AP { get; set; }
        public string CODE_1C { get; set; }
        /// <summary>Код товара СТУ строки.</summary>
        public string CODE_STU { get; set; }
        public string INTERNAL_BARCODE { get; set; }
        public string BARCODE { get; set; }
        public string PRODUCER_NAME { get; set; }
        public string COUNTRY { get; set; }
        public string SCALING_RATIO_NAME { get; set; }
        public string STORE_PLACE_NAME { get; set; }
        public string SUPPLIER_NAME { get; set; }
        public string CONTRACT_NAME { get; set; }
        public string GTD { get; set; }
        public string SERIES_NUMBER { get; set; }
        /// <summary>
        /// Also edited through ISeriesItem.BestBefore. It is written to XML only when inside the
        /// SQL date range.
        /// </summary>
        public DateTime SERIES_BEST_BEFORE { get; set; }
        public long ID_SERIES { get; set; }
        public Guid ID_SERIES_GLOBAL { get; set; }
        public DateTime DATE_PRODUCTION { get; set; }
        public Guid ID_REG_CERT_GLOBAL { get; set; }
        public string REG_CERT_NAME { get; set; }
        public DateTime REG_CERT_DATE { get; set; }
        public string REG_CERT_ORGAN { get; set; }
        public DateTime LOT_DOC_DATE { get; set; }
        public string INCOMING_NUMBER { get; set; }
        public DateTime INCOMING_DATE { get; set; }
        public string INCOMING_BILL_NUMBER { get; set; }
        public DateTime INCOMING_BILL_DATE { get; set; }
        public DateTime REGISTER_DATE { get; set; }
        public string GOSCONTRACT_FOR_SUPPLY_NAME { get; set; }
        public DateTime GOSCONTRACT_FOR_SUPPLY_DATE { get; set; }
        public string GOSCONTRACT_FOR_SERVICE_NAME { get; set; }
        public DateTime GOSCONTRACT_FOR_SERVICE_DATE { get; set; }
        public int NUMERATOR { get; set; }
        public int DENOMINATOR { get; set; }
        public bool IMPORTANT { get; set; }
        public bool IS_WEIGHT { get; set; }
        /// <summary>
        /// Written to XML as it stands, independently of whether Kiz holds any codes.
        /// </summary>
        public bool IS_KIZ { get; set; }

        /// <summary>
        /// Код ошибки строки при загрузке из файла ТСД (0 - ошибки нет).
        /// </summary>
        public int ERROR { get; set; }

        #endregion

        #region Количество

        /// <summary>
        /// Посчитанное количество.
        /// </summary>
        public decimal QUANTITY { get; set; }

        /// <summary>
        /// Учётный остаток.
        /// </summary>
        [EqualityIgnore]
        public decimal QUANTITY_REM { get; set; }

        /// <summary>
        /// Учётный остаток до проводки ведомости.
        /// </summary>
        [EqualityIgnore]
        public decimal QUANTITY_REM_BEFORE_PROC { get; set; }

        #endregion

        #region Цены

        public decimal REGISTER_PRICE { get; set; }
        /// <summary>
        /// PRICE_PROD, SUP_ADPRICE, PRICE_SUP, VAT_SUP and the SUP_* values below double as the
        /// supplier members of IPricingItem, so pricing changes them in place.
        /// </summary>
        public decimal PRICE_PROD { get; set; }
        public decimal VAT { get; set; }
        public decimal SUP_ADPRICE { get; set; }
        public decimal PRICE_SUP { get; set; }
        public decimal VAT_SUP { get; set; }
        public decimal SUP_VAT_PER_UNIT { get; set; }
        public decimal SUP_PRICE_VAT { get; set; }
        public decimal SUPPLIER_SUM { get; set; }
        public decimal SUP_VAT_SUM { get; set; }
        public decimal SUP_SUM_VAT { get; set; }
        public decimal ISG { get; set; }
        public decimal RETAIL_ADPRICE { get; set; }
        public decimal RETAIL_PRICE { get; set; }
        public decimal VAT_SAL { get; set; }
        /// <summary>
        /// Pricing sets this through IPricingItem.RETAIL_VAT.
        /// </summary>
        public decimal RETAIL_VAT_PER_UNIT { get; set; }
        public decimal RETAIL_PRICE_VAT { get; set; }
        public decimal RETAIL_SUM { get; set; }
        public decimal RETAIL_VAT_SUM { get; set; }
        public decimal RETAIL_SUM_VAT { get; set; }
        public decimal FACT_ADPRICE { get; set; }
        public decimal MAX_PRICE_SAL { get; set; }
        public string RETAIL_PRICE_CHANGE_REASON { get; set; }

        #endregion

        #region IPricingItem

        /// <summary>
        /// Each accessor in this region reads and writes the row field directly, so pricing keeps
        /// no separate copy. For example, setting SUPPLIER_PRICE to 12.50 leaves PRICE_SUP at
        /// 12.50.
        /// </summary>
        decimal IPricingItem.PRODUCER_PRICE
        {
            get { return PRICE_PROD; }
            set { PRICE_PROD = value; }
        }

        decimal IPricingItem.SUPPLIER_ADPRICE
        {
            get { return SUP_ADPRICE; }
            set { SUP_ADPRICE = value; }
        }

        decimal IPricingItem.SUPPLIER_PRICE
        {
            get { return PRICE_SUP; }
            set { PRICE_SUP = value; }
        }

        decimal IPricingItem.SUPPLIER_VAT
        {
            get { return VAT_SUP; }
            set { VAT_SUP = value; }
        }

        decimal IPricingItem.SUPPLIER_VAT_PER_UNIT
        {
            get { return SUP_VAT_PER_UNIT; }
            set { SUP_VAT_PER_UNIT = value; }
        }

        decimal IPricingItem.SUPPLIER_PRICE_VAT
        {
            get { return SUP_PRICE_VAT; }
            set { SUP_PRICE_VAT = value; }
        }

        decimal IPricingItem.SUPPLIER_VAT_SUM
        {
            get { return SUP_VAT_SUM; }
            set { SUP_VAT_SUM = value; }
        }

        decimal IPricingItem.SUPPLIER_SUM_VAT
        {
            get { return SUP_SUM_VAT; }
            set { SUP_SUM_VAT = value; }
        }

        /// <summary>
        /// Надбавка на единицу: у строки ведомости своей колонки нет, хранится для расчёта.
        /// </summary>
        decimal IPricingItem.RETAIL_ADPRICE_PER_UNIT { get; set; }

        /// <summary>
        /// Pricing's RETAIL_VAT is the per-unit VAT field, not VAT_SAL.
        /// </summary>
        decimal IPricingItem.RETAIL_VAT
        {
            get { return RETAIL_VAT_PER_UNIT; }
            set { RETAIL_VAT_PER_UNIT = value; }
        }

        string IPricingItem.RetailPriceChangeReason
        {
            get { return RETAIL_PRICE_CHANGE_REASON; }
            set { RETAIL_PRICE_CHANGE_REASON = value; }
        }

        #endregion

        #region Маркировка

        public IList<KizItem> Kiz
        {
            // Returns the live list rather than a copy.
            get { return _kiz; }
        }

        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            // Reading or writing this reads or changes the row id itself, the first value ToXml
            // writes.
            get { return ID_INVENTORY_VED_ITEM_GLOBAL; }
            set { ID_INVENTORY_VED_ITEM_GLOBAL = value; }
        }

        int IKizEntity.KIZ_NUMERATOR
        {
            // Marking can only read the ratio; it changes only through NUMERATOR and DENOMINATOR.
            get { return NUMERATOR; }
        }

        int IKizEntity.KIZ_DENOMINATOR
        {
            get { return DENOMINATOR; }
        }

        #endregion

        #region Проверка

        ValidationHandler IValidatableItem.ValidationHandler { get; set; }

        ItemValidator IValidatableItem.Validator
        {
            // Returns the row's current validator; the typed clone gives each copy its own.
            get { return _itemValidator; }
        }

        string IValidatableItem.ItemText
        {
            // Validation identifies the row by GOODS_NAME.
            get { return GOODS_NAME; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            // Grid binding gets per-column error text from the validator, and the whole-row text
            // from Error below.
            get { return _itemValidator[columnName]; }
        }

        string IDataErrorInfo.Error
        {
            get { return _itemValidator.Error; }
        }

        #endregion

        #region Копирование и XML

        public void CopyTo(INVENTORY_VED_ITEM item)
        {
            // Field copying is left to ObjectCopier; Clone uses this method to fill a new row.
            ObjectCopier.CopyTo(this, item);
        }

        public object Clone()
        {
            // The copy starts as a freshly constructed row, with numerator and denominator at 1
            // and its own validator and marking list. This row's values are then copied onto it.
            var clone = new INVENTORY_VED_ITEM();
            CopyTo(clone);
            return clone;
        }

        /// <summary>
        /// Копия со своим валидатором и своим списком кодов маркировки (сами коды общие).
        /// </summary>
        INVENTORY_VED_ITEM Kiz.Extensions.Bases.ICloneable<INVENTORY_VED_ITEM>.Clone()
        {
            // After MemberwiseCopy, the copy gets a validator built around itself rather than the
            // original. It also gets its own list holding the same codes, so adding or removing
            // codes on the copy leaves the original's list alone.
            INVENTORY_VED_ITEM copy = Kz.Ext.MemberwiseCopy(this);
            copy._itemValidator = new ItemValidator(copy);
            copy._kiz = new List<KizItem>(_kiz);
            return copy;
        }

        /// <summary>
        /// Хранимые поля строки; пустые идентификаторы и даты вне диапазона SQL не пишутся,
        /// каждый код маркировки добавляет узел KIZ.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            // The row id and sheet id are always written. The optional Guid links below are
            // written only when they are set.
            Utils.AddNode(node, "ID_INVENTORY_VED_ITEM_GLOBAL", ID_INVENTORY_VED_ITEM_GLOBAL);
            Utils.AddNode(node, "ID_INVENTORY_VED_GLOBAL", ID_INVENTORY_VED_GLOBAL);
            if (ID_LOT_GLOBAL != Guid.Empty) Utils.AddNode(node, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
            Utils.AddNode(node, "ID_GOODS", ID_GOODS);
            Utils.AddNode(node, "ID_SCALING_RATIO", ID_SCALING_RATIO);
            // This Guid is written even when empty, unlike the optional links around it.
            Utils.AddNode(node, "ID_STORE_PLACE", ID_STORE_PLACE);
            Utils.AddNode(node, "ID_SUPPLIER", ID_SUPPLIER);
            if (ID_CONTRACT != Guid.Empty) Utils.AddNode(node, "ID_CONTRACT", ID_CONTRACT);
            if (ID_GOSCONTRACT_FOR_SUPPLY != Guid.Empty) Utils.AddNode(node, "ID_GOSCONTRACT_FOR_SUPPLY", ID_GOSCONTRACT_FOR_SUPPLY);
            if (ID_GOSCONTRACT_FOR_SERVICE != Guid.Empty) Utils.AddNode(node, "ID_GOSCONTRACT_FOR_SERVICE", ID_GOSCONTRACT_FOR_SERVICE);
            Utils.AddNode(node, "QUANTITY", QUANTITY);
            Utils.AddNode(node, "QUANTITY_REM", QUANTITY_REM);
            Utils.AddNode(node, "REGISTER_PRICE", REGISTER_PRICE);
            Utils.AddNode(node, "PRICE_PROD", PRICE_PROD);
            Utils.AddNode(node, "VAT", VAT);
            Utils.AddNode(node, "SUP_ADPRICE", SUP_ADPRICE);
            Utils.AddNode(node, "PRICE_SUP", PRICE_SUP);
            Utils.AddNode(node, "VAT_SUP", VAT_SUP);
            Utils.AddNode(node, "SUP_VAT_PER_UNIT", SUP_VAT_PER_UNIT);
            Utils.AddNode(node, "SUP_PRICE_VAT", SUP_PRICE_VAT);
            Utils.AddNode(node, "SUP_VAT_SUM", SUP_VAT_SUM);
            Utils.AddNode(node, "SUP_SUM_VAT", SUP_SUM_VAT);
            Utils.AddNode(node, "ISG", ISG);
            Utils.AddNode(node, "RETAIL_ADPRICE", RETAIL_ADPRICE);
            Utils.AddNode(node, "RETAIL_PRICE", RETAIL_PRICE);
            Utils.AddNode(node, "VAT_SAL", VAT_SAL);
            Utils.AddNode(node, "RETAIL_VAT_PER_UNIT", RETAIL_VAT_PER_UNIT);
            Utils.AddNode(node, "RETAIL_PRICE_VAT", RETAIL_PRICE_VAT);
            Utils.AddNode(node, "RETAIL_SUM", RETAIL_SUM);
            Utils.AddNode(node, "RETAIL_VAT_SUM", RETAIL_VAT_SUM);
            Utils.AddNode(node, "RETAIL_SUM_VAT", RETAIL_SUM_VAT);
            Utils.AddNode(node, "FACT_ADPRICE", FACT_ADPRICE);
            Utils.AddNode(node, "GTD", GTD);
            Utils.AddNode(node, "SERIES_NUMBER", SERIES_NUMBER);
            // Dates go through AddDate, so an unset DateTime.MinValue is dropped instead of
            // written.
            AddDate(node, "SERIES_BEST_BEFORE", SERIES_BEST_BEFORE);
            Utils.AddNode(node, "INCOMING_NUMBER", INCOMING_NUMBER);
            AddDate(node, "INCOMING_DATE", INCOMING_DATE);
            Utils.AddNode(node, "INCOMING_BILL_NUMBER", INCOMING_BILL_NUMBER);
            AddDate(node, "INCOMING_BILL_DATE", INCOMING_BILL_DATE);
            Utils.AddNode(node, "IS_KIZ", IS_KIZ);

            // Each code gets its own KIZ child node and writes itself into it. An empty list adds
            // no nodes.
            foreach (var kizItem in _kiz)
                kizItem.ToXml(Utils.AddNode(node, "KIZ"));
        }

        #region Серия и регистрационное удостоверение (кнопки формы строки)

        // Номер серии и срок годности - те же поля, что SERIES_NUMBER и SERIES_BEST_BEFORE.
        long ralraRex.CommonEx.Series.New.BusinessObject.ISeriesItem.IdGoods { get { return ID_GOODS; } }
        /// <summary>
        /// The series links map onto ID_SERIES and ID_SERIES_GLOBAL. IdGoods has no setter, so the
        /// series form cannot change the row's goods.
        /// </summary>
        long ralraRex.CommonEx.Series.New.BusinessObject.ISeriesItem.IdSeries { get { return ID_SERIES; } set { ID_SERIES = value; } }
        Guid ralraRex.CommonEx.Series.New.BusinessObject.ISeriesItem.IdSeriesGlobal { get { return ID_SERIES_GLOBAL; } set { ID_SERIES_GLOBAL = value; } }
        string ralraRex.CommonEx.Series.New.BusinessObject.ISeriesItem.SeriesNumber { get { return SERIES_NUMBER; } set { SERIES_NUMBER = value; } }
        DateTime ralraRex.CommonEx.Series.New.BusinessObject.ISeriesItem.BestBefore { get { return SERIES_BEST_BEFORE; } set { SERIES_BEST_BEFORE = value; } }
        DateTime ralraRex.CommonEx.Series.New.BusinessObject.ISeriesItem.DateProduction { get { return DATE_PRODUCTION; } set { DATE_PRODUCTION = value; } }
        /// <summary>
        /// The certificate members write straight into the REG_CERT_* fields, so a certificate
        /// chosen through the row form is stored on the row itself.
        /// </summary>
        Guid ralraRex.CommonEx.Series.New.BusinessObject.IRegCertItem.IdRegCertGlobal { get { return ID_REG_CERT_GLOBAL; } set { ID_REG_CERT_GLOBAL = value; } }
        string ralraRex.CommonEx.Series.New.BusinessObject.IRegCertItem.Name { get { return REG_CERT_NAME; } set { REG_CERT_NAME = value; } }
        DateTime ralraRex.CommonEx.Series.New.BusinessObject.IRegCertItem.Date { get { return REG_CERT_DATE; } set { REG_CERT_DATE = value; } }
        string ralraRex.CommonEx.Series.New.BusinessObject.IRegCertItem.Organ { get { return REG_CERT_ORGAN; } set { REG_CERT_ORGAN = value; } }

        #endregion

        private static void AddDate(XmlNode node, string name, DateTime value)
        {
            // Both bounds are exclusive. DateTime.MinValue, the value of an unset date, falls
            // below SqlDateTime.MinValue and is skipped, as is a value lying exactly on either
            // bound.
            if (SqlDateTime.MinValue.Value < value && value < SqlDateTime.MaxValue.Value)
            {
                Utils.AddNode(node, name, value);
            }
        }

        #endregion
    }
}
