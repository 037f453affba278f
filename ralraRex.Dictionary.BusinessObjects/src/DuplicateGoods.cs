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
