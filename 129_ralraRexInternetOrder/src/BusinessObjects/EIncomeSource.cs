namespace ralraRex.InternetOrder.BusinessObjects
{
	/// <summary>
	/// The integer codes matter more than the names, so adding a source must not shift existing
	/// values.
	/// </summary>
	public enum EIncomeSource
	{
		HUB = 0,
		DELIVERY = 1,
		// Товар заказа из сторонней аптеки (предупреждение кассы о неполученной части заказа).
		OUTSIDE = 2
	}
}
