using System;

namespace ralraRex.ActRevaluation2.Client
{
	/// <summary>
	/// Описание типа
	/// </summary>
	public class RecalcEntryDescription
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="entry">Тип перерасчета</param>
		public RecalcEntryDescription(RecalcEntry entry)
		{
			Entry = entry;

			// Only Adprice and Price get a description; any other value leaves Description null,
			// so ToString returns null.
			switch (entry)
			{
				case RecalcEntry.Adprice:
					Description = "изменяя процент наценки";
					break;
				case RecalcEntry.Price:
					Description = "изменяя цену";
					break;
			}
		}

		/// <summary>
		/// Тип перерасчета
		/// </summary>
		public RecalcEntry Entry { get; private set; }

		/// <summary>
		/// Описание
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// To string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Description;
		}

		/// <summary>
		/// Если объект для сравнения это описание, сравнивает типы перерасчета.
		/// В противном случае использует базовое сравнение.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Equality depends only on Entry, so two instances built from the same value compare
			// equal. GetHashCode is not overridden here, so hashed collections do not follow this
			// equality.
			var desc = obj as RecalcEntryDescription;
			if (desc != null)
			{
				return desc.Entry == Entry;
			}
			return base.Equals(obj);
		}

	}
}
