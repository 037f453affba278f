namespace ralraRex.Inventory.BusinessObjects
{
	/// <summary>
	/// Коды классов данных (ID_TABLE_DATA) документов инвентаризации.
	/// </summary>
	public enum EDataClassCode : long
	{
		/// <summary>
		/// Документ инвентаризации остатков. Its acts follow it in TABLE_DATA: INVENTORY_MISSING = 10,
		/// INVENTORY_SURPLUS = 11, as INVENTORY_COMMERCE = 16 is followed by its acts 17 and 18.
		/// </summary>
		Inventory = 9
	}
}
