using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Товар-кандидат в дубли эталонного товара при объединении дублей номенклатуры.
	/// </summary>
	[Serializable]
	public class DuplicateGoods : ICloneable
	{
		public long IdGoods { get; set; }

		public long IdProducer { get; set; }

		public string ExName { get; set; }

		/// <summary>
		/// Наименование для сравнения при расширенном поиске.
		/// </summary>
		public string SortCharsName { get; set; }

		/// <summary>
		/// Товар есть в партиях.
		/// </summary>
		public bool IsInLot { get; set; }

		/// <summary>
		/// Процент совпадения наименования с эталоном (0..100).
		/// </summary>
		public decimal Percent { get; set; }

		/// <summary>
		/// Рекомендуется отметить дублем.
		/// </summary>
		public bool RecomendedDuplicate { get; set; }

		/// <summary>
		/// Отмечен пользователем как дубль эталона.
		/// </summary>
		public bool IsDuplicate { get; set; }

		/// <summary>
		/// Не может быть отмечен (уже эталон или дубль другого эталона).
		/// </summary>
		public bool IsBlocked { get; set; }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
