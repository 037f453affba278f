/*
 * Sets a missing-store error when the document's store ID is 0; any other ID passes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Client.Core.OptionsEx;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidStoreValidationError : BaseValidationError
    {
        public InvalidStoreValidationError(INVENTORY_VED obj)
        {
            if (obj.ID_STORE == 0)
                _message = "Не выбран склад!";

        }
    }
}
