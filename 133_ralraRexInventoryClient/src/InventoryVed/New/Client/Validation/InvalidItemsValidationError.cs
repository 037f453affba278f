/*
 * Sets a missing-rows error when the inventory document has no items; any count above zero leaves
 * the message unset.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Client.Core.OptionsEx;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidItemsValidationError : BaseValidationError
    {
        public InvalidItemsValidationError(INVENTORY_VED obj)
        {
            if (obj.ITEMS.Count == 0)
                _message = "Не заполнены строки документа!";

        }
    }
}
