using System;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.SubEntities
{
	/// <summary>
	/// Товар в контракте
	/// </summary>
	public class MarketContractGoods : ITableEditorItem, IValidatableItem, IDataErrorInfo
	{
		/// <summary> Валидатор </summary>
		private readonly ItemValidator _itemValidator;

		/// <summary>
		/// Порядковый номер записи
		/// </summary>
		[XmlProperty("Nn")]
		public int Nn { get; set; }

		/// <summary>
		/// Идентификатор товара из ОЗ
		/// </summary>
		[XmlProperty("ID_GOODS_GLOBAL")]
		public Guid IdGoodsGlobal { get; set; }

		/// <summary>
		/// ШК
		/// </summary>
		[XmlProperty("BARCODE")]
		public string Barcode { get; set; }

		/// <summary>
		/// Код
		/// </summary>
		[XmlProperty("CODE")]
		public string Code { get; set; }

		/// <summary>
		/// Наименование
		/// </summary>
		[XmlProperty("NAME")]
		public string Name { get; set; }

		/// <summary>
		/// Производитель
		/// </summary>
		[XmlProperty("PRODUCER")]
		public string Producer { get; set; }

		/// <summary>
		/// Закупать в упаковках
		/// </summary>
		[XmlProperty("PURCHASE_QTY")]
		public decimal PurchaseQty { get; set; }

        /// <summary>
        /// Закупать в бонусах
        /// </summary>
        [XmlProperty("PURCHASE_BONUS")]
		public decimal PurchaseBonus { get; set; }

        /// <summary>
        /// Продажи в упаковках
        /// </summary>
        [XmlProperty("SALE_QTY")]
		public decimal SaleQty { get; set; }

        /// <summary>
        /// Продажи в бонусах
        /// </summary>
        [XmlProperty("SALE_BONUS")]
		public decimal SaleBonus { get; set; }

        /// <summary>
        /// СИП цена
        /// </summary>
		[XmlProperty("SIP_PRICE")]
        public decimal SipPrice { get; set; }

        /// <summary>
        /// Важный
        /// </summary>
		[IgnoreCopy]
		public bool Important { get; set; }

        /// <summary>
        /// Прогнозы продаж в бонусая поставщика
        /// </summary>
        [XmlProperty("SALE_BONUS_BY_CONTRACTOR")]
        public decimal SaleBonusByContractor { get; set; }

        /// <summary>
        /// Закупки в бонусах поставщика
        /// </summary>
        [XmlProperty("PURCHASE_BONUS_BY_CONTRACTOR")]
        public decimal PurchaseBonusByContractor { get; set; }

        /// <summary>
        /// Обратная марж.
        /// </summary>
        [XmlProperty("BACK_MARGIN")]
        public decimal BackMargin { get; set; }

        /// <summary>
        /// Local goods id; the DataRow constructor leaves it at 0.
        /// </summary>
        [XmlProperty("ID_GOODS")]
        public long IdGoods { get; set; }

        /// <summary>
        /// Приоритет продаж
        /// </summary>
        [XmlProperty("SALES_PRIORITY")]
        public string SalesPriority { get { return _salesPriority.HasValue ? _salesPriority.ToString() : null; } set { int a = 0; if (Int32.TryParse(value, out a)) { _salesPriority = a; } else { _salesPriority = null; } } }
        /// <summary>
        /// Backing value; a text that does not parse as an integer, including null or empty, is
        /// stored as null, and the getter then returns null.
        /// </summary>
        private int? _salesPriority;

        /// <summary>
		/// По умолчанию
		/// </summary>
		public MarketContractGoods()
		{
			// The validator is bound to this object, so every constructor must go through this
			// one.
			_itemValidator = new ItemValidator(this);
		}

		/// <summary>
		/// Из таблицы
		/// </summary>
		/// <param name="r"></param>
		public MarketContractGoods(System.Data.DataRow r)
			: this()
		{
			// Copies only catalog fields; quantities start at zero, and bonuses, prices and margin
			// keep their defaults.
			IdGoodsGlobal = r.GetGuid("ID_GOODS_GLOBAL");
			Barcode = r.GetString("BARCODE");
			Code = r.GetString("CODE");
			Name = r.GetString("NAME");
			Producer = r.GetString("PRODUCER_NAME");
			PurchaseQty = 0;
			SaleQty = 0;
			Important = r.GetBool("IMPORTANT");
			// Goes through the property setter, so a non-numeric value becomes null.
			SalesPriority = r.GetString("SALES_PRIORITY");
		}

		#region IDataErrorInfo Члены

		/// <summary> Возвращает сообщение об ошибке в указанном свойстве </summary>
		public string this[string columnName]
		{
			get { return _itemValidator[columnName]; }
		}

		/// <summary> Возвращает все ошибки на текущем уровне валидации </summary>
		public string Error
		{
			get { return _itemValidator.Error; }
		}
		#endregion

		#region IValidatableItem Члены

		/// <summary> Стратегия валидации для объекта </summary>
		public ValidationHandler ValidationHandler { get; set; }
		#endregion

		#region IItem Members

		/// <summary>
		/// Display text in the table is the goods name.
		/// </summary>
		public string ItemText
		{
			get { return Name; }
		}

		#endregion

		#region ITableEditorItem Members

		public ItemValidator Validator { get { return _itemValidator; } }

		#endregion
	}
}
