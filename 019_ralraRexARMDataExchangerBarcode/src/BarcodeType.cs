namespace ralraRex.ARMDataExchanger.Barcode
{
	/// <summary>
	/// Тип штриход-кода в этикетке
	/// </summary>
	public enum BarcodeType
	{
		/// <summary>
		/// Values equal the digit count of each symbology.
		/// </summary>
		EAN8 = 8,
		EAN13 = 13,
	}
}
