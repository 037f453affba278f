/*
 * Summary validation error for a line whose store differs from the document's store. When the
 * stores match, both the single message and the summary message stay unset.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Inventory.BusinessObjects;

namespace ralraRex.Inventory.Client.InventorySved.Validation
{
	class InvalidVedStoreValidationError : BaseSummaryValidationError
	{
		public InvalidVedStoreValidationError(INVENTORY_SVED ved, InventoryVedRowItem item)
		{
			if (ved.ID_STORE == item.ID_STORE)
				return;

			_message = "Склад ведомости не совпадают со складом документа";
			_summaryMessage = "Склады ведомостей не совпадают со складом документа !";
		}
	}
}
