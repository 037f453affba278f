namespace ralraRex.ARMDataExchanger.Barcode
{
	/// <summary>
	/// Печатаемая сущность. 
	/// </summary>
	public enum PrintEntityType
	{
		/// <summary>
		/// Этикетка
		/// </summary>
		Label = 0,
		/// <summary>
		/// Ценник
		/// </summary>
		Price = 1,
		/// <summary>
		/// Этикетка + ценник
		/// </summary>
		Both = 2,
	}
}
