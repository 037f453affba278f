namespace ralraRex.ARMDataExchanger.Barcode
{
	/// <summary>
	/// Тип принтера
	/// </summary>
	public enum PrinterType
	{
		/// <summary>
		/// Обычный принтер
		/// </summary>
		CommonPrinter = 0,

		/// <summary>
		/// Термопринтер
		/// </summary>
		ThermoPrinter = 1,
	}
}
