using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.SubEntities
{
	/// <summary>
	/// Поставщик контракта
	/// </summary>
	public class MarketContractSupplier : ITableEditorItem, IValidatableItem, IDataErrorInfo
	{
		/// <summary> Валидатор </summary>
		private readonly ItemValidator _itemValidator;

		/// <summary>
		/// Порядковый номер записи
		/// </summary>
		[XmlProperty("Nn")]
		public int Nn { get; set; }

		/// <summary>
		/// Идентификатор поставщика из ОЗ
		/// </summary>
		[XmlProperty("ID_CONTRACTOR_GLOBAL")]
		public System.Guid IdContractorGlobal { get; set; }

		/// <summary>
		/// Наименование
		/// </summary>
		[XmlProperty("NAME")]
		public string Name { get; set; }

		/// <summary>
		/// Рейтинг
		/// </summary>
		[XmlProperty("RATING")]
		public int Rating { get; set; }

		/// <summary>
		/// По умолчанию
		/// </summary>
		public MarketContractSupplier()
		{
			// The validator is bound to this object, so every constructor must go through this
			// one.
			_itemValidator = new ItemValidator(this);
		}

		/// <summary>
		/// Из таблицы
		/// </summary>
		/// <param name="r"></param>
		public MarketContractSupplier(System.Data.DataRow r)
			: this()
		{
			// Rating is not read from the row and always starts at 0.
			IdContractorGlobal = r.GetGuid("ID_CONTRACTOR_GLOBAL");
			Name = r.GetString("NAME");
			Rating = 0;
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
		/// Display text in the table is the supplier name.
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
