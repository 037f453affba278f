using System;

namespace ralraRex.ActRevaluation2.Client
{
	/// <summary>
	/// Описание типа
	/// </summary>
	public class RecalcPlusMinusDescription
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="recalcType">Тип перерасчета</param>
		public RecalcPlusMinusDescription(RecalcPlusMinus recalcType)
		{
			RecalcType = recalcType;

			// Only Plus and Minus get text; any other value leaves Description null.
			switch (recalcType)
			{
				case RecalcPlusMinus.Plus:
					Description = "наценку";
					break;
				case RecalcPlusMinus.Minus:
					Description = "уценку";
					break;
			}
		}

		/// <summary>
		/// Тип перерасчета
		/// </summary>
		public RecalcPlusMinus RecalcType { get; private set; }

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
			// Equality compares RecalcType alone, while GetHashCode keeps the base behaviour.
			var desc = obj as RecalcPlusMinusDescription;
			if (desc != null)
			{
				return desc.RecalcType == RecalcType;
			}
			return base.Equals(obj);
		}

	}
}
