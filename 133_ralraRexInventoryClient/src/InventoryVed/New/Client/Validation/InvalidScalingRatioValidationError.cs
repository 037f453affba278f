/*
 * Per-row error when a row has no unit of measure, meaning its scaling ratio ID is 0. Any other
 * value passes, and failing rows also set a summary message.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Client.Core.OptionsEx;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidScalingRatioValidationError : BaseSummaryValidationError
    {
        public InvalidScalingRatioValidationError(INVENTORY_VED_ITEM item)
        {
            if (item.ID_SCALING_RATIO == 0)
            {
                _message = "Не выбрана единица измерения!";
                _summaryMessage = "Для некоторых строк документа не выбрана единица измерения";
            }

        }
    }
}
