namespace ralraRex.Inventory.BusinessObjects
{
	/// <summary>
	/// Тип документа инвентаризации
	/// </summary>
	public enum EInventoryDocumentType : int
	{
		/// <summary>
		/// Документ инвентаризации остатков
		/// </summary>
		Inventory = 0,

		/// <summary>
		/// Акт об излишках
		/// </summary>
		SurplusAct = 1,

		/// <summary>
		/// Акт о недостаче/пересортице
		/// </summary>
		MissingAct = 2,

		/// <summary>
		/// Документ инвентаризации остатков на дополнительное оборудование
		/// </summary>
		InventoryAdditional = 3,

		/// <summary>
		/// Зависимый документ инвентаризации (лист не более 40 позиций, см. IdBaseInventory)
		/// </summary>
		DEPENDENT = 4,
	}
}
