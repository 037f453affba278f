/*
 * Defines the processing-type and base-document-type codes for a buyer return act, and the
 * serializable row class for its items. The row class is mostly property/backing-field pairs
 * marked with TableField or ContractsDocItem attributes. Setting ID_SCALING_RATIO loads a
 * SCALING_RATIO through a lazily fetched business-logic object and caches its numerator and
 * denominator, which the IContractsGoodsDocItem view then exposes. Construction resets every
 * listed field through Clear and then creates the ItemValidator. Validation and IDataErrorInfo
 * queries go to that validator, while ToXml, the copy constructor and Clone move field values out
 * to XML or into another instance.
 */
using System;
using System.ComponentModel;

using ralraRex.CommonEx.Base.Validation;

using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

using System.Xml;

namespace ralraRex.ActReturnBuyerPlugin.BusinessObjects
{
	/// <summary>
	/// Тип обработки документа "Акт возврата от покупателя".
	/// </summary>
	public enum EActReturnBuyerProcessType
	{
		/// <summary>
		/// Empty is 0, so it is the value an uninitialised field of this enum type holds.
		/// </summary>
		Empty = 0,
		Process = 1,
		/// <summary>
		/// UnProcess is also reachable through the UnProc synonym. Both names have the value 2, so
		/// a switch cannot carry a case label for each of them, since C# rejects duplicate case
		/// values.
		/// </summary>
		UnProcess = 2,

		// Синоним: отмена проведения.
		UnProc = UnProcess
	}

	/// <summary>
	/// Типы документов, которые определяем, как базовые для составляемого документа "Акт возврата от покупателя".
	/// </summary>
	public enum eActReturnBuyerBaseDocType
	{
		/// <summary>
		/// Unknown is 0 and is therefore the default value of this enum. The other members carry
		/// explicit codes rather than sequential ones.
		/// </summary>
		Unknown = 0,
		Cheque = 7,
		InvoiceOut = 21
	}

	#region MV_ACT_RETURN_TO_BUYER_ITEM

	/// <summary>
	/// Класс для полей таблицы AIS.MV_ACT_RETURN_TO_BUYER_ITEM 
	/// </summary>
	[Serializable]
	public class MV_ACT_RETURN_TO_BUYER_ITEM : IValidatableItem, IDataErrorInfo, IContractsGoodsDocItem
	{
        #region Поля формы

        /// <summary>
        /// Besides this setter, the contracts interface's Bind writes this value, and Clear resets
        /// it to Guid.Empty.
        /// </summary>
        [DisplayName("ID_CONTRACTS_GOODS_GLOBAL"), TableField]
        public Guid ID_CONTRACTS_GOODS_GLOBAL { get { return id_contracts_goods_global; } set { id_contracts_goods_global = value; } }
        private Guid id_contracts_goods_global;

        #endregion

		#region Fields

        #region Поля формы

        /// <summary>
        /// QUANTITY is stored as an int, while MAX_RETURN_QTY is a decimal. The contracts interface
        /// exposes this value cast to decimal.
        /// </summary>
        [DisplayName("Количество"), TableField]
        [ContractsDocItem(ContractsDocItemField.QUANTITY)]
        public int QUANTITY { get { return quantity; } set { quantity = value; } }
        private int quantity = 0;

        /// <summary>
        /// Caches the business-logic object for scaling ratios. It stays null until the scalingBl
        /// getter first runs.
        /// </summary>
        SCALING_RATIO_BL _scalingBl;
        private SCALING_RATIO_BL scalingBl
        {
            get
            {
                // On the first read, the null-coalescing assignment asks the provider singleton
                // for the SCALING_RATIO_BL instance and stores it. Later reads of the same row
                // reuse it.
                return _scalingBl ?? (_scalingBl = (SCALING_RATIO_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(SCALING_RATIO_BL)));
            }
        }

        [DisplayName("Идентификатор коэфициента пересчёта"), TableField]
        public Int64 ID_SCALING_RATIO
        {
            get { return id_scaling_ratio; }
            // Every assignment goes to the scaling BL, even when the value has not changed, and
            // refreshes numerator and denominator from the loaded ratio.
            set
            {
                id_scaling_ratio = value;
                // Load is called even for 0. Clear and Clone avoid this call entirely by writing
                // id_scaling_ratio directly instead of going through this setter.
                SCALING_RATIO sr = (SCALING_RATIO)scalingBl.Load(value);
                // When no ratio is found, both parts become 0. The IContractsGoodsDocItem view
                // reports a 0 as 1, so such a row reads as ratio 1/1.
                numerator = sr == null?0:sr.NUMERATOR;
                denominator = sr == null ? 0 : sr.DENOMINATOR;
            }
        }
        private Int64 id_scaling_ratio = 0;

        [DisplayName("Наименование единицы измерения"), TableField]
        public string UNIT_NAME { get { return unit_name; } set { unit_name = value; } }
        private string unit_name = String.Empty;

        [DisplayName("Глобальный идентификатор партии"), TableField]
        public Guid ID_LOT_GLOBAL { get { return id_lot_global; } set { id_lot_global = value; } }
        private Guid id_lot_global = Guid.Empty;

        [DisplayName("Наименование партии"), TableField]
        public string LOT_NAME { get { return lot_name; } set { lot_name = value; } }
        private string lot_name = String.Empty;

        [DisplayName("Идентификатор склада"), TableField]
        public Int64 ID_STORE { get { return id_store; } set { id_store = value; } }
        private Int64 id_store = 0;

        [DisplayName("Наименование склада"), TableField]
        public string STORE_NAME { get { return store_name; } set { store_name = value; } }
        private string store_name = String.Empty;

        [DisplayName("Идентификатор производителя"), TableField]
        public Int64 ID_PRODUCER { get { return id_producer; } set { id_producer = value; } }
        private Int64 id_producer = 0;

        [DisplayName("Наименование производителя"), TableField]
        public string PRODUCER_NAME { get { return producer_name; } set { producer_name = value; } }
        private string producer_name = String.Empty;

        [DisplayName("Идентификатор поставщика"), TableField]
        public Int64 ID_SUPPLIER { get { return id_supplier; } set { id_supplier = value; } }
        private Int64 id_supplier = 0;

        [DisplayName("Наименование поставщика"), TableField]
        public string SUPPLIER_NAME { get { return supplier_name; } set { supplier_name = value; } }
        private string supplier_name = String.Empty;

        [DisplayName("Идентификатор товара"), TableField]
        public Int64 ID_GOODS { get { return id_goods; } set { id_goods = value; } }
        private Int64 id_goods = 0;

        [DisplayName("Наименование товара"), TableField]
        [ContractsDocItem(ContractsDocItemField.GOODS_NAME)]
        public string GOODS_NAME { get { return goods_name; } set { goods_name = value; } }
        private string goods_name = String.Empty;

        [DisplayName("Номер серии"), TableField]
        public string SERIES_NUMBER { get { return series_number; } set { series_number = value; } }
        private string series_number = String.Empty;

        [DisplayName("Годен до"), TableField]
        public DateTime BEST_BEFORE { get { return best_before; } set { best_before = value; } }
        /// <summary>
        /// DateTime.MinValue serves as the not-set value, and Clear writes the same value back.
        /// </summary>
        private DateTime best_before = DateTime.MinValue;
       
        /// <summary>
        /// Unlike the neighbouring fields, this property carries no DisplayName or TableField
        /// attribute.
        /// </summary>
        public DateTime DATE_PRODUCTION { get { return date_production; } set { date_production = value; } }
        private DateTime date_production = DateTime.MinValue;
    
        [DisplayName("Цена поставщика за единицу с НДС"), TableField]
        public decimal SUPPLIER_PRICE_PER_UNIT { get { return supplier_price_per_unit; } set { supplier_price_per_unit = value; } }
        private decimal supplier_price_per_unit = 0;

        [DisplayName("Идентификатор НДС поставщика"), TableField]
        public Int64 ID_SUPPLIER_TAX_TYPE { get { return id_supplier_tax_type; } set { id_supplier_tax_type = value; } }
        private Int64 id_supplier_tax_type = 0;

        [DisplayName("Наименование НДС поставщика"), TableField]
        public string SUPPLIER_TAX_NAME { get { return supplier_tax_name; } set { supplier_tax_name = value; } }
        private string supplier_tax_name = String.Empty;

        [DisplayName("Ставка НДС поставщика"), TableField]
        public decimal SUPPLIER_TAX_RATE { get { return supplier_tax_rate; } set { supplier_tax_rate = value; } }
        private decimal supplier_tax_rate = 0;

        [DisplayName("Розничная цена с НДС"), TableField]
        [ContractsDocItem(ContractsDocItemField.RETAIL_PRICE_VAT)]
        public decimal PRICE_PER_UNIT { get { return price_per_unit; } set { price_per_unit = value; } }
        private decimal price_per_unit = 0;

        [DisplayName("Цена производителя"), TableField]
        public decimal PRICE_PROD { get { return price_prod; } set { price_prod = value; } }
        private decimal price_prod = 0;

        [DisplayName("Наценка поставщика"), TableField]
        public decimal SUPPLIER_ADPRICE { get { return supplier_adprice; } set { supplier_adprice = value; } }
        private decimal supplier_adprice = 0;

        [DisplayName("Глобальный идентификатор элемента Акта возврата от покупателя"), TableField]
        public Guid ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL { get { return id_act_return_to_buyer_item_global; } set { id_act_return_to_buyer_item_global = value; } }
        private Guid id_act_return_to_buyer_item_global = Guid.Empty;

        /// <summary>
        /// Holds the key of the base document's table row that this item was chosen from. ToXml
        /// writes it under ID_BASE_DOCUMENT_ITEM.
        /// </summary>
        [DisplayName("Идентификатор элемента табличной части базового документа, который послужил выбором"), TableField]
        public Int64 ID_BASE_DOCUMENT_ITEM { get { return id_base_document_item; } set { id_base_document_item = value; } }
        private Int64 id_base_document_item = 0;
        
        [DisplayName("Идентификатор серии"), TableField]
        public Int64 ID_SERIES { get { return id_series; } set { id_series = value; } }
        private Int64 id_series = 0;

        [DisplayName("Идентификатор партии"), TableField]
        public Int64 ID_LOT { get { return id_lot; } set { id_lot = value; } }
        private Int64 id_lot = 0;

        [DisplayName("Глобальный идентификатор Акта возврата покупателю"), TableField]
        public Guid ID_ACT_RETURN_TO_BUYER_GLOBAL { get { return id_act_return_to_buyer_global; } set { id_act_return_to_buyer_global = value; } }
        private Guid id_act_return_to_buyer_global = Guid.Empty;

        [DisplayName("Глобальный идентификатор Контракта"), TableField]
        public Guid ID_CONTRACTS_GLOBAL { get { return id_contracts_global; } set { id_contracts_global = value; } }
        private Guid id_contracts_global = Guid.Empty;

        [DisplayName("Контракт"), TableField]
        public string CONTRACTS_NAME { get { return contracts_name; } set { contracts_name = value; } }
        private string contracts_name = string.Empty;

        /// <summary>
        /// This value is copied by both the copy constructor and Clone, and reset to 0 by Clear.
        /// </summary>
        [DisplayName("Можно вернуть"), TableField]
        public decimal MAX_RETURN_QTY { get { return max_return_qty;} set { max_return_qty = value; } }
        private decimal max_return_qty = 0;

        [DisplayName("Код товара"), TableField]
        public string GOODS_CODE { get { return goods_code; } set { goods_code = value; } }
        /// <summary>
        /// There is no initializer here, so on a new instance goods_code is null rather than
        /// String.Empty like the other string fields. Clear does not assign it.
        /// </summary>
        private string goods_code;

        /// <summary>
        /// This is an auto-property, so Clear, which works only on named backing fields, does not
        /// touch it. Clone copies it through the property.
        /// </summary>
        [DisplayName("Индивидуальный заказ"), TableField]
        public bool IS_PERSONAL_ORDER { get; set; }

        #endregion

        #region Дополнительные поля

        /// <summary>
        /// This property has no TableField attribute. The copy constructor copies it, and Clone and
        /// Clear do not reference id_series_old.
        /// </summary>
        public Int64 ID_SERIES_OLD { get { return id_series_old; } set { id_series_old = value; } }
        private Int64 id_series_old = 0;
        [DisplayName("Цена продажи"), TableField]
        public decimal RETAIL_PRICE_DISCOUNTED { get { return retail_price_discounted; } set { retail_price_discounted = value; } }
        private decimal retail_price_discounted = 0;
        [DisplayName("Сумма к возврату"), TableField]
        public decimal RETAIL_SUM_DISCOUNTED { get { return retail_sum_discounted; } set { retail_sum_discounted = value; } }
        private decimal retail_sum_discounted = 0;

        #endregion
		#endregion

		#region Constructors

		/// <summary>
		/// Конструктор, создает пустой объект 
		/// </summary>
        public MV_ACT_RETURN_TO_BUYER_ITEM()
		{
            // Clear runs first so every field it lists is at its reset value before the validator
            // is created around this instance.
            this.Clear();
            // Each instance gets its own validator bound to itself. Both the IValidatableItem and
            // IDataErrorInfo members read it, so it must exist before either is used.
            itemValidator = new ItemValidator(this);
        }
        /// <summary>
        /// Конструктор с одним параметром. Создает новый объект из объекта класса Act_Return_To_Buyer_Item
        /// </summary>
        public MV_ACT_RETURN_TO_BUYER_ITEM(MV_ACT_RETURN_TO_BUYER_ITEM arbi)
            : this()
        {
            // The copy goes through public setters rather than fields. Only the properties named
            // below are copied, and the rest keep the values that this() and Clear gave them.
            this.ID_ACT_RETURN_TO_BUYER = arbi.ID_ACT_RETURN_TO_BUYER;
            this.ID_ACT_RETURN_TO_BUYER_GLOBAL = arbi.ID_ACT_RETURN_TO_BUYER_GLOBAL;
            this.QUANTITY = arbi.QUANTITY;
            // Because this goes through the property setter, copying the ratio id reloads the
            // SCALING_RATIO and recomputes numerator and denominator. They are not copied from
            // arbi.
            this.ID_SCALING_RATIO = arbi.ID_SCALING_RATIO;
            this.UNIT_NAME = arbi.UNIT_NAME;
            this.ID_LOT = arbi.ID_LOT;
            this.ID_LOT_GLOBAL = arbi.ID_LOT_GLOBAL;
            this.LOT_NAME = arbi.LOT_NAME;
            this.ID_STORE = arbi.ID_STORE;
            this.STORE_NAME = arbi.STORE_NAME;
            this.ID_PRODUCER = arbi.ID_PRODUCER;
            this.PRODUCER_NAME = arbi.PRODUCER_NAME;
            this.ID_SUPPLIER = arbi.ID_SUPPLIER;
            this.SUPPLIER_NAME = arbi.SUPPLIER_NAME;
            this.ID_GOODS = arbi.ID_GOODS;
            this.GOODS_NAME = arbi.GOODS_NAME;
            this.ID_SERIES = arbi.ID_SERIES;
            this.SERIES_NUMBER = arbi.SERIES_NUMBER;
            this.BEST_BEFORE = arbi.BEST_BEFORE;
            this.SUPPLIER_PRICE_PER_UNIT = arbi.SUPPLIER_PRICE_PER_UNIT; 
            this.ID_SUPPLIER_TAX_TYPE = arbi.ID_SUPPLIER_TAX_TYPE;
            this.SUPPLIER_TAX_NAME = arbi.SUPPLIER_TAX_NAME;
            this.SUPPLIER_TAX_RATE = arbi.SUPPLIER_TAX_RATE;
            this.PRICE_PER_UNIT = arbi.PRICE_PER_UNIT;
            this.ID_BASE_DOCUMENT_ITEM = arbi.ID_BASE_DOCUMENT_ITEM;
            this.ID_CONTRACTS_GOODS_GLOBAL = arbi.ID_CONTRACTS_GOODS_GLOBAL;
            this.PRICE_PROD = arbi.PRICE_PROD;
            this.SUPPLIER_ADPRICE = arbi.SUPPLIER_ADPRICE;
            this.ID_SERIES_OLD = arbi.ID_SERIES_OLD;
            this.MAX_RETURN_QTY = arbi.MAX_RETURN_QTY;
        }
		#endregion
		#region Public methods	

		/// <summary>
		/// Очищает объект 
		/// </summary>
		public void Clear()
		{
            // Delegates to the static overload so one list of resets serves both instance and
            // external callers.
            Clear(this);
        }

        /// <summary>
        /// Очищает объект 
        /// </summary>
        public static void Clear(MV_ACT_RETURN_TO_BUYER_ITEM pItem)
        {
            // Backing fields are written directly, so no property setter runs. In particular, the
            // ID_SCALING_RATIO setter and its Load are skipped, which is why numerator and
            // denominator are zeroed explicitly below.
            pItem.id_act_return_to_buyer_item = 0; 
            pItem.id_act_return_to_buyer = 0; 
            pItem.quantity = 0; 
            pItem.id_scaling_ratio = 0; 
            pItem.unit_name = string.Empty; 
            // has_lot and has_series have no public property. In this class they are written only
            // here and in Clone.
            pItem.has_lot = false; 
            pItem.id_lot_global = Guid.Empty; 
            pItem.lot_name = string.Empty; 
            pItem.id_store = 0; 
            pItem.store_name = string.Empty; 
            pItem.id_producer = 0; 
            pItem.producer_name = string.Empty; 
            pItem.id_supplier = 0; 
            pItem.supplier_name = string.Empty; 
            pItem.id_goods = 0; 
            pItem.goods_name = string.Empty; 
            pItem.series_number = string.Empty; 
            pItem.best_before = DateTime.MinValue; 
            pItem.supplier_price_per_unit = 0; 
            pItem.id_supplier_tax_type = 0; 
            pItem.supplier_tax_name = string.Empty; 
            pItem.supplier_tax_rate = 0; 
            pItem.price_per_unit = 0; 
            pItem.id_act_return_to_buyer_item_global = Guid.Empty;
            pItem.id_base_document_item = 0;
            pItem.has_series = false;
            pItem.id_series = 0;
            pItem.id_lot = 0;
            pItem.id_act_return_to_buyer_global = Guid.Empty;
            pItem.id_contracts_global = Guid.Empty;
            pItem.contracts_name = String.Empty;
            pItem.id_contracts_goods_global = Guid.Empty;
            // Zeroing both parts matches the state of a row whose ratio was not found. The
            // contracts interface then reports 1/1.
            pItem.numerator = 0;
            pItem.denominator = 0;
            pItem.price_prod = 0;
            pItem.supplier_adprice = 0;
            pItem.max_return_qty = 0;
        }

		/// <summary>
		/// Добавляет в заданный XmlDocument поля объекта 
		/// </summary>
		/// <param name="doc">Документ, в который нужное добавить данные</param>
		/// <param name="root">Элемент, к которому добавлять данные</param>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			// Each call appends one child node named after the field under root. The values are
			// read through properties, except the base document item, which is read from its
			// backing field and holds the same value.
			Utils.AddNode(root, "ID_ACT_RETURN_TO_BUYER_ITEM", this.ID_ACT_RETURN_TO_BUYER_ITEM);
            Utils.AddNode(root, "QUANTITY", this.QUANTITY);
			Utils.AddNode(root, "ID_SCALING_RATIO", this.ID_SCALING_RATIO);
            Utils.AddNode(root, "ID_LOT_GLOBAL", this.ID_LOT_GLOBAL);
			Utils.AddNode(root, "LOT_NAME", this.LOT_NAME);
			Utils.AddNode(root, "ID_STORE", this.ID_STORE);
			Utils.AddNode(root, "STORE_NAME", this.STORE_NAME);
			Utils.AddNode(root, "ID_PRODUCER", this.ID_PRODUCER);
			Utils.AddNode(root, "PRODUCER_NAME", this.PRODUCER_NAME);
			Utils.AddNode(root, "ID_SUPPLIER", this.ID_SUPPLIER);
			Utils.AddNode(root, "SUPPLIER_NAME", this.SUPPLIER_NAME);
			Utils.AddNode(root, "ID_GOODS", this.ID_GOODS);
			Utils.AddNode(root, "GOODS_NAME", this.GOODS_NAME);
            Utils.AddNode(root, "SUPPLIER_PRICE_PER_UNIT", this.SUPPLIER_PRICE_PER_UNIT);
			Utils.AddNode(root, "ID_SUPPLIER_TAX_TYPE", this.ID_SUPPLIER_TAX_TYPE);
			Utils.AddNode(root, "SUPPLIER_TAX_NAME", this.SUPPLIER_TAX_NAME);
			Utils.AddNode(root, "SUPPLIER_TAX_RATE", this.SUPPLIER_TAX_RATE);
            Utils.AddNode(root, "PRICE_PER_UNIT", this.PRICE_PER_UNIT);
			Utils.AddNode(root, "ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL", this.ID_ACT_RETURN_TO_BUYER_ITEM_GLOBAL);
            Utils.AddNode(root, "ID_BASE_DOCUMENT_ITEM", this.id_base_document_item);
            Utils.AddNode(root, "ID_SERIES", this.ID_SERIES);
			// The contract id is written only when it is set. A row without a contract produces no
			// ID_CONTRACTS_GLOBAL element at all, rather than one holding an empty GUID.
			if (this.ID_CONTRACTS_GLOBAL != Guid.Empty)
			{
				Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", this.ID_CONTRACTS_GLOBAL);
			}
            Utils.AddNode(root, "ID_LOT", this.ID_LOT);
            Utils.AddNode(root, "ID_ACT_RETURN_TO_BUYER_GLOBAL", this.ID_ACT_RETURN_TO_BUYER_GLOBAL);
            Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", this.ID_CONTRACTS_GOODS_GLOBAL);
            Utils.AddNode(root, "PRICE_PROD", this.PRICE_PROD);
            Utils.AddNode(root, "SUPPLIER_ADPRICE", this.SUPPLIER_ADPRICE);
		}

		#region Clone
		/// <summary>
		/// Возвращает копию объекта
		/// </summary>
		/// <returns>Копия объекта MV_ACT_RETURN_TO_BUYER_ITEM</returns>
		public virtual object Clone()
		{
			// The parameterless constructor runs first, calling Clear and creating a validator
			// bound to the new copy. The initializer then assigns backing fields directly, so no
			// scaling ratio is reloaded and numerator and denominator are taken as they are.
			// validationHandler is not in the list, so the copy starts with none.
			return new MV_ACT_RETURN_TO_BUYER_ITEM()
			{
				id_act_return_to_buyer_item = this.id_act_return_to_buyer_item,
				id_act_return_to_buyer = this.id_act_return_to_buyer,
                quantity = this.quantity,
                id_scaling_ratio = this.id_scaling_ratio,
                unit_name = this.unit_name,
                has_lot = this.has_lot,
                id_lot_global = this.id_lot_global,
                lot_name = this.lot_name,
                id_store = this.id_store,
                store_name = this.store_name,
                id_producer = this.id_producer,
                producer_name = this.producer_name,
                id_supplier = this.id_supplier,
                supplier_name = this.supplier_name,
                id_goods = this.id_goods,
                goods_name = this.goods_name,
                series_number = this.series_number,
                best_before = this.best_before,
                supplier_price_per_unit = this.supplier_price_per_unit,
                id_supplier_tax_type = this.id_supplier_tax_type,
                supplier_tax_name = this.supplier_tax_name,
                supplier_tax_rate = this.supplier_tax_rate,
                price_per_unit = this.price_per_unit,
                id_act_return_to_buyer_item_global = this.id_act_return_to_buyer_item_global,
                id_base_document_item = this.id_base_document_item,
                has_series = this.has_series,
                id_series = this.id_series,
                id_lot = this.id_lot,
                id_act_return_to_buyer_global = this.id_act_return_to_buyer_global,
                id_contracts_global = this.id_contracts_global,
                contracts_name = this.contracts_name,
                id_contracts_goods_global = this.id_contracts_goods_global,
                numerator = this.numerator,
                denominator = this.denominator,
                price_prod = this.price_prod,
                supplier_adprice = this.supplier_adprice,
                max_return_qty = this.max_return_qty,
                goods_code = this.goods_code,
                IS_PERSONAL_ORDER = this.IS_PERSONAL_ORDER,
                retail_price_discounted = this.retail_price_discounted,
                retail_sum_discounted = this.retail_sum_discounted,
			};
		}
		#endregion
		#endregion

        #region IValidatableItem Members

        /// <summary>
        /// The handler is only stored and returned here, so whatever is assigned through the
        /// interface is what the validation framework reads back.
        /// </summary>
        ValidationHandler IValidatableItem.ValidationHandler
        {
            get
            {
                return this.validationHandler;
            }
            set
            {
                this.validationHandler = value;
            }
        }

        string IValidatableItem.ItemText
        {
            get
            {
                // The goods name is the text the validation interface receives for this row.
                return this.GOODS_NAME;
            }
        }

        ItemValidator IValidatableItem.Validator
        {
            get
            {
                return this.itemValidator;
            }
        }

        #endregion
        #region IDataErrorInfo Members

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // The per-column error text comes from the validator created in the constructor,
                // which holds a reference to this row.
                return this.itemValidator[columnName];
            }
        }

        string IDataErrorInfo.Error
        {
            get
            {
                // The object-level error text is likewise taken from the same validator.
                return this.itemValidator.Error;
            }
        }

        #endregion
        #region Idata
        void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods)
        {
            // Passing null clears the link by storing Guid.Empty. Otherwise the goods row's global
            // id is taken.
            ID_CONTRACTS_GOODS_GLOBAL = goods != null ? goods.ID_CONTRACTS_GOODS_GLOBAL : Guid.Empty;
        }

        Guid IContractsGoodsDocItem.ID_CONTRACTS_GOODS_GLOBAL
        {
            get { return this.ID_CONTRACTS_GOODS_GLOBAL; }
        }

        /// <summary>
        /// QUANTITY is an int, so the cast to decimal is exact.
        /// </summary>
        decimal IContractsGoodsDocItem.QUANTITY { get { return (decimal)this.QUANTITY; } }
 
        /// <summary>
        /// A zero numerator is reported as 1. For example, a row whose ratio id was unset or not
        /// found has numerator 0 and reads as 1, while a loaded numerator of 3 reads as 3.
        /// </summary>
        int IContractsGoodsDocItem.NUMERATOR { get { return this.numerator != 0 ? this.numerator : 1; } }
 
        /// <summary>
        /// The denominator follows the same rule: a stored 0 becomes 1, so consumers never receive
        /// a zero denominator from this view.
        /// </summary>
        int IContractsGoodsDocItem.DENOMINATOR { get { return this.denominator != 0 ? this.denominator : 1; } }
 
        long IContractsGoodsDocItem.ID_GOODS { get { return this.ID_GOODS; } }
 
        string IContractsGoodsDocItem.GOODS_NAME { get { return this.GOODS_NAME; } }
 
        /// <summary>
        /// The contracts view uses PRICE_PER_UNIT, the retail price with VAT, as its price.
        /// </summary>
        decimal IContractsGoodsDocItem.PRICE{ get { return this.PRICE_PER_UNIT; } }

        #endregion

        #region Fields

        /// <summary>
        /// Идентификатор элемента акта возврата от покупателя
        /// </summary>
        [DisplayName("Идентификатор элемента акта возврата от покупателя"), TableKeyField]
        public Int64 ID_ACT_RETURN_TO_BUYER_ITEM { get { return id_act_return_to_buyer_item; } set { id_act_return_to_buyer_item = value; } }

        /// <summary>
        /// The only property in the class marked TableKeyField. Clear resets it to 0.
        /// </summary>
        private Int64 id_act_return_to_buyer_item = 0;
        /// <summary>
        /// Идентификатор Акта возврата от покупателя
        /// </summary>
        [DisplayName("Идентификатор Акта возврата от покупателя"), TableField]
        public Int64 ID_ACT_RETURN_TO_BUYER { get { return id_act_return_to_buyer; } set { id_act_return_to_buyer = value; } }

        private Int64 id_act_return_to_buyer = 0;

        /// <summary>
        /// Clear sets this to false and Clone copies it. No other member shown reads it.
        /// </summary>
        private bool has_lot;

        private bool has_series;

        /// <summary>
        /// numerator and denominator are set by the ID_SCALING_RATIO setter from the loaded ratio,
        /// zeroed by Clear and copied by Clone.
        /// </summary>
        private int numerator;

        private int denominator;

        /// <summary>
        /// This field is assigned only through the IValidatableItem.ValidationHandler setter.
        /// </summary>
        private ValidationHandler validationHandler;

        /// <summary>
        /// This is created in the parameterless constructor, which every constructor and Clone pass
        /// through, so it is never null once construction ends.
        /// </summary>
        private ItemValidator itemValidator;

        #endregion
    }
	#endregion
}
