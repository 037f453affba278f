namespace ralraRex.Accounting.Client
{
	/// <summary>
	/// Цены, по которым оценивается возврат от покупателя в кассовом ордере.
	/// </summary>
	public enum ETakingPrice
	{
		/// <summary>Цены продажи.</summary>
		Sale,

		/// <summary>Цены поставщика.</summary>
		Supplier
	}
}
