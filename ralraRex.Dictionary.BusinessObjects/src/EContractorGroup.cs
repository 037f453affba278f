using System.ComponentModel;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Группа контрагентов, которой ограничивается выбор контрагента; описание значения
	/// служит текстом фильтра справочника.
	/// </summary>
	public enum EContractorGroup
	{
		/// <summary>
		/// Без ограничения: пустой фильтр.
		/// </summary>
		[Description("")]
		Ignore = 0,
		[Description("Поставщик")]
		Supplier = 1
	}
}
