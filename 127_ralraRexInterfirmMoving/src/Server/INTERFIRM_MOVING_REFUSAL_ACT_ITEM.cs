using Utils = ralraRex.MetaData.Core.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.Common.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System.Xml;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Строка накладной "Акт отказа в приемке" 
    /// Документ (накладная) может быть составной:
    /// состоять из двух и более таких документов, но с разными партиями 
    /// (строками документа "INTERFIRM_MOVING_SUPPLIER_UPLOAD")
    /// </summary>
    public class INTERFIRM_MOVING_REFUSAL_ACT_ITEM : ITableEditorItem, IValidatableItem, IDataErrorInfo, IKizEntity, ISimpleKizEntity, IKizItems, ICloneable<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>
    {
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_REFUSAL_ACT_ITEM", ID_INTERFIRM_MOVING_REFUSAL_ACT_ITEM);
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_REFUSAL_ACT_ITEM_GLOBAL", ID_INTERFIRM_MOVING_REFUSAL_ACT_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_INTERFIRM_MOVING_REFUSAL_ACT_GLOBAL", ID_INTERFIRM_MOVING_REFUSAL_ACT_GLOBAL);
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
            if (ID_KIZ_GLOBAL != Guid.Empty)
                Utils.AddNode(root, "ID_KIZ_GLOBAL", ID_KIZ_GLOBAL);

            if (quantity == quantity_remain)
            {
                foreach (KizItem kizItem in _kiz)
                {
                    if (kizItem.QUANTITY > 0)
                        kizItem.ToXml(Utils.AddNode(root, "ITEM_KIZ_LIST"));
                }
            }
            else
            {
                foreach (KizItem kizItem in _kizCustom)
                {
                    if (kizItem.QUANTITY > 0)
                        kizItem.ToXml(Utils.AddNode(root, "ITEM_KIZ_LIST"));
                }
            }
        }

        private IList<KizItem> _kizCustom;
        private IList<KizItem> _kiz;

        #region Private fields

        private long id_interfirm_moving_refusal_act_item;
        private Guid id_interfirm_moving_refusal_act_item_global;
        private Guid id_interfirm_moving_refusal_act_global;
        private decimal quantity;
        private long id_lot_from;
        private long id_lot_to;
        private decimal sum_supplier;
        private decimal svat_supplier;
        private decimal pvat_retail;
        private decimal vat_retail;

        private string goods_name;
        private string producerName;
        private string lotFromName;
        private string lotToName;
        private string scaling_ratio_name;

        private decimal price_vat_supplier;
        private decimal price_retail;
        private decimal price_vat_retail;
        private decimal price_supplier;
        private int vat_percent_supplier;
        private int vat_percent_retail;
        private string series_number;
        private DateTime best_before;
        private string invoice_source;
        private decimal quantity_remain;
        private bool is_weight;

        #endregion

        #region Public properties

        //Идентификатор (первичный ключ) записи о том
        //какое количество товара, по какой цене и в какой партии было отправлено
        public long ID_INTERFIRM_MOVING_REFUSAL_ACT_ITEM
        {
            get { return id_interfirm_moving_refusal_act_item; }
            set { id_interfirm_moving_refusal_act_item = value; }
        }

        //Глобальный идентификатор (первичный ключ) записи о том
        //какое количество товара, по какой цене и в какой партии было отправлено
        public Guid ID_INTERFIRM_MOVING_REFUSAL_ACT_ITEM_GLOBAL
        {
            get { return id_interfirm_moving_refusal_act_item_global; }
            set { id_interfirm_moving_refusal_act_item_global = value; }
        }

        //Глобальный идентификатор (первичный ключ) записи о том
        //накладной "Акт отказа в приемке"
        public Guid ID_INTERFIRM_MOVING_REFUSAL_ACT_GLOBAL
        {
            get { return id_interfirm_moving_refusal_act_global; }
            set { id_interfirm_moving_refusal_act_global = value; }
        }

        /// <summary>
        /// Количество (к возврату)
        /// </summary>
        [TableField, SearchableProperty("Количество"), DisplayNameEx("Количество")]
        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        //Идентификатор партии операционного документа "Акт отказа в приемке"
        //(составная партия по товару) 
        [TableField, SearchableProperty("Партия исх."), DisplayNameEx("Партия исх.")]
        public long ID_LOT_FROM
        {
            get { return id_lot_from; }
            set { id_lot_from = value; }
        }

        //Идентификатор партии документа "INTERFIRM_MOVING_REFUSAL_ACT 
        //Акт отказа в приемке" (партия по товару при перемещении 
        //между "Аптека розница" <=> "Аптечная сеть OOО") 
        [TableField, SearchableProperty("Партия вх."), DisplayNameEx("Партия вх.")]
        public long ID_LOT_TO
        {
            get { return id_lot_to; }
            set { id_lot_to = value; }
        }

        /// <summary>
        /// Сумма НДС поставщика + цена поставщика с НДС
        /// </summary>
        [TableField, SearchableProperty("Сумма поставщика с НДС"), DisplayNameEx("Сумма поставщика с НДС")]
        public decimal SUM_SUPPLIER
        {
            get { return sum_supplier; }
            set { sum_supplier = value; }
        }

        /// <summary>
        /// Сумма НДС поставщика
        /// </summary>
        [TableField, SearchableProperty("Сумма НДС поставщика"), DisplayNameEx("Сумма НДС поставщика")]
        public decimal SVAT_SUPPLIER
        {
            get { return svat_supplier; }
            set { svat_supplier = value; }
        }

        /// <summary>
        /// Цена в партии (основной партийной ед. измерения) с учетом НДС (фактический возврат партии)
        /// </summary>
        [TableField, SearchableProperty("Цена розничная с НДС"), DisplayNameEx("Цена розничная с НДС")]
        public decimal PVAT_RETAIL
        {
            get { return pvat_retail; }
            set { pvat_retail = value; }
        }

        /// <summary>
        /// Сумма НДС розничный
        /// </summary>
        [TableField, SearchableProperty("Сумма НДС розничный"), DisplayNameEx("Сумма НДС розничный")]
        public decimal VAT_RETAIL
        {
            get { return vat_retail; }
            set { vat_retail = value; }
        }

        //Имя (название) товара
        [TableField, SearchableProperty("Товар"), DisplayNameEx("Товар")]
        public string GOODS_NAME
        {
            get { return goods_name; }
            set { goods_name = value; }
        }

        //Производитель товара
        [TableField, SearchableProperty("Производитель"), DisplayNameEx("Производитель")]
        public string PRODUCER_NAME
        {
            get { return producerName; }
            set { producerName = value; }
        }

        //Партия исходная
        [TableField, SearchableProperty("Партия"), DisplayNameEx("Партия")]
        public string LOT_FROM_NAME
        {
            get { return lotFromName; }
            set { lotFromName = value; }
        }

        //Партия сформированная
        [TableField, SearchableProperty("Партия сформированная"), DisplayNameEx("Партия сформированная")]
        public string LOT_TO_NAME
        {
            get { return lotToName; }
            set { lotToName = value; }
        }

        //Имя единицы измерения (например "уп"), 
        //в которых в документе "INTERFIRM_MOVING_REFUSAL_ACT 
        //Акт отказа в приемке" будет выражено количество  
        [TableField, SearchableProperty("Ед. изм."), DisplayNameEx("Ед. изм.")]
        public string SCALING_RATIO_NAME
        {
            get { return scaling_ratio_name; }
            set { scaling_ratio_name = value; }
        }

        //Цена поставщика без наценки и без НДС
        [TableField]
        public decimal PRICE_VAT_SUPPLIER
        {
            get { return price_vat_supplier; }
            set { price_vat_supplier = value; }
        }

        //Цена розничная без наценки и без НДС.
        [TableField]
        public decimal PRICE_RETAIL
        {
            get { return price_retail; }
            set { price_retail = value; }
        }

        //Цена розничная с наценкой и НДС
        [TableField]
        public decimal PRICE_VAT_RETAIL
        {
            get { return price_vat_retail; }
            set { price_vat_retail = value; }
        }

        //Цена поставщика с НДС (послед входа, брутто не в партии)
        [TableField, SearchableProperty("Цена поставщика с НДС"), DisplayNameEx("Цена поставщика с НДС")]
        public decimal PRICE_SUPPLIER
        {
            get { return price_supplier; }
            set { price_supplier = value; }
        }

        //Ставка НДС поставщика
        [TableField, SearchableProperty("Ставка НДС поставщика"), DisplayNameEx("Ставка НДС поставщика")]
        public int VAT_PERCENT_SUPPLIER
        {
            get { return vat_percent_supplier; }
            set { vat_percent_supplier = value; }
        }

        //Ставка НДС розничная
        [TableField, SearchableProperty("Ставка НДС розничная"), DisplayNameEx("Ставка НДС розничная")]
        public int VAT_PERCENT_RETAIL
        {
            get { return vat_percent_retail; }
            set { vat_percent_retail = value; }
        }

        //Номер серии
        [TableField, SearchableProperty("Номер серии"), DisplayNameEx("Номер серии")]
        public string SERIES_NUMBER
        {
            get { return series_number; }
            set { series_number = value; }
        }

        //Срок годности
        [TableField, SearchableProperty("Срок годности"), DisplayNameEx("Срок годности")]
        public DateTime BEST_BEFORE
        {
            get { return best_before; }
            set { best_before = value; }
        }

        //Номер
        [TableField, SearchableProperty("Приходная накладная"), DisplayNameEx("Приходная накладная")]
        public string INVOICE_SOURCE
        {
            get { return invoice_source; }
            set { invoice_source = value; }
        }

        // Количество отправлено
        [TableField, SearchableProperty("Кол-во отправлено"), DisplayNameEx("Кол-во отправлено")]
        public decimal QUANTITY_REMAIN
        {
            get { return quantity_remain; }
            set { quantity_remain = value; }
        }

        //Признак весового
        [TableField, SearchableProperty("Весовой товар"), DisplayNameEx("Весовой товар")]
        public bool IS_WEIGHT
        {
            get { return is_weight; }
            set { is_weight = value; }
        }
        /// <summary>
        /// КИЗ
        /// </summary>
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

        public bool IsKizDisassembled
        {
            get { return KIZ_NUMERATOR != KIZ_DENOMINATOR; }

        }

        [TableField]
        public String KIZ { get; set; }

        [TableField]
        public String KIZ_SGTIN { get; set; }

        public Decimal KIZ_REMAIN { get; set; }

        [TableField]
        public Guid ID_KIZ_GLOBAL { get; set; }

        [TableField]
        public Guid ID_LOT_GLOBAL { get; set; }

        [TableField]
        public Guid ID_KIZ_LOT_INPUT { get; set; }

        #endregion
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get { return ID_INTERFIRM_MOVING_REFUSAL_ACT_ITEM_GLOBAL; }
            set { ID_INTERFIRM_MOVING_REFUSAL_ACT_ITEM_GLOBAL = value; }
        }

        decimal ISimpleKizEntity.QUANTITY
        {
            get { return QUANTITY; }
            set { }
        }

        public IList<KizItem> Kiz
        {
            get
            {
                return QUANTITY == QUANTITY_REMAIN ? _kiz : _kizCustom;
            }
        }

        IList<KizItem> IKizItems.KizItems
        {
            set { _kiz = value; }
        }

        #region ICloneable<INTERFIRM_MOVING_REFUSAL_ACT_ITEM> Members

        INTERFIRM_MOVING_REFUSAL_ACT_ITEM ICloneable<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>.Clone()
        {
            INTERFIRM_MOVING_REFUSAL_ACT_ITEM nw = GTINUtils.MemberwiseCopy(Kz.Ext, this);

            nw.objectValidator = new ItemValidator(nw);
            nw._kizCustom = new List<KizItem>(_kizCustom);
            nw._kiz = new List<KizItem>(_kiz);

            return nw;
        }

        #endregion

        public INTERFIRM_MOVING_REFUSAL_ACT_ITEM()
        {
            objectValidator = new ItemValidator(this);
            _kizCustom = new List<KizItem>();
            _kiz = new List<KizItem>();
        }

        #region IValidatableItem Members

        ValidationHandler IValidatableItem.ValidationHandler
        {
            get { return this.handler; }
            set { this.handler = value; }
        }

        string IValidatableItem.ItemText
        {
            get { return GOODS_NAME; }
        }

        #endregion

        #region Item validation

        ItemValidator objectValidator;
        ValidationHandler handler;
        public ItemValidator Validator
        {
            get { return objectValidator; }
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.this[string columnName]
        {
            get { return (objectValidator[columnName]); }
        }

        string IDataErrorInfo.Error
        {
            get { return (objectValidator.Error); }
        }

        #endregion

        #endregion
    }
}
