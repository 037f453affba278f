/*
 * Splits an inventory document into dependent documents of at most 40 items each, and merges
 * dependent documents' items back into one document. CreateDependentInventories works out how many
 * chunks are needed, builds each header with CreateList and fills it with item copies. Merge adds
 * copies of every item of the given documents to the target and reassigns their inventory id.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ralraRex.Inventory.BusinessObjects;

namespace ralraRex.Inventory.Server
{
	/// <summary>
	/// Вспомогательный класс для "расщепления" документов инвентаризации. 
	/// Создает документы с числом позиций не более <see cref="DEPENDENT_INVENTORY_LENGHT"/> (40).
	/// <seealso cref="ralraRex.Inventory.BusinessObjects.InventoryDocument"/>
	/// </summary>
	class DependentInventoryCreator
	{
		private const int DEPENDENT_INVENTORY_LENGHT = 40;

		/// <summary>
		/// Example: 85 items give 85/40 = 2 full chunks plus 1 for the remainder of 5, so three
		/// documents holding 40, 40 and 5 items. Zero items give an empty list.
		/// </summary>
		public List<InventoryDocument> CreateDependentInventories(InventoryDocument inventory)
		{
			// вычисляем число зависимых документов
			int inventoryCount = inventory.Items.Count / DEPENDENT_INVENTORY_LENGHT +
				(inventory.Items.Count % DEPENDENT_INVENTORY_LENGHT > 0 ? 1 : 0);

			List<InventoryDocument> inventories = new List<InventoryDocument>(inventoryCount);
			for (int i = 0; i < inventoryCount; i++)
			{
				var tmp = CreateList(inventory, i + 1);
				for (int j = 0; j < DEPENDENT_INVENTORY_LENGHT; j++)
				{
					// k is the item's index in the source list, and the break stops the last,
					// shorter chunk at the end of that list.
					int k = i * DEPENDENT_INVENTORY_LENGHT + j;
					if (k >= inventory.Items.Count)
						break;

					// Each chunk receives new InventoryItem objects built from the source items,
					// not the source objects themselves.
					tmp.Items.Add(new InventoryItem((InventoryItem)inventory.Items[k]));
				}
				inventories.Add(tmp);
			}
			return inventories;
		}

		/// <summary>
		/// Объединяет позиции зависимых документов в единый.
		/// </summary>
		/// <param name="inventory">единый документ</param>
		/// <param name="depInventories">документы</param>
		public void Merge(InventoryDocument inventory, IList depInventories)
		{
			foreach (InventoryDocument doc in depInventories)
				foreach (InventoryItem item in doc.Items)
				{
					InventoryItem tmp = new InventoryItem(item);
					// The copy takes the merged document's id before it is added, so it belongs to
					// the target rather than the dependent document.
					tmp.IdInventory = inventory.IdInventory;
					inventory.Items.Add(tmp);
				}
		}

		private InventoryDocument CreateList(InventoryDocument inventory, int number)
		{
			InventoryDocument tmp = new InventoryDocument();

			tmp.Type = EInventoryDocumentType.DEPENDENT;
			tmp.IdBaseInventory = inventory.IdInventory;
			// The mnemocode is the 1-based chunk number as text, for example "1", "2", "3".
			tmp.Mnemocode = string.Format("{0}", number);
			tmp.Date = inventory.Date;
			tmp.IdStore = inventory.IdStore;
			tmp.Comment = inventory.Comment;
			tmp.IdInventoryType = inventory.IdInventoryType;
			tmp.IdFolder = inventory.IdFolder;
			// Dependent documents always start as drafts, whatever state the base document has.
			tmp.State = Interfaces.EDocumentState.DRAFT;

			return tmp;
		}
	}
}
