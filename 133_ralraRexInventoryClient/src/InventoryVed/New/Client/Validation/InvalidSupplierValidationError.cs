/*
 * Per-row error when a row's supplier ID is 0, setting both the row message and the summary
 * message; any other ID passes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidSupplierValidationError : BaseSummaryValidationError
    {
        public InvalidSupplierValidationError(INVENTORY_VED_ITEM item)
        {
            if (item.ID_SUPPLIER == 0)
            {
                _message = "Не выбран поставщик!";
                _summaryMessage = "Для некоторых строк документа не выбран поставщик";
            }

        }
    }
}
