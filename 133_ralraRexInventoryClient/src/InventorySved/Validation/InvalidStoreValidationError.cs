/*
 * Validation error whose message is set only when the document's ID_STORE is 0; for any other
 * store it carries no message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Inventory.BusinessObjects;

namespace ralraRex.Inventory.Client.InventorySved.Validation
{
	class InvalidStoreValidationError : BaseValidationError
	{
		public InvalidStoreValidationError(INVENTORY_SVED editObject)
		{
			if (editObject.ID_STORE == 0)
			{
				_message = "Не выбран склад !";
			}
		}

	}
}
