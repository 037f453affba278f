/*
 * Per-row error for a row tied to a lot whose store ID differs from the document's store. Rows
 * without a lot are not checked, and each failing row gets both the row text and the summary text.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Client.Core.OptionsEx;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidLotStoreValidationError : BaseSummaryValidationError
    {
        public InvalidLotStoreValidationError(INVENTORY_VED obj, INVENTORY_VED_ITEM item)
        {
            if ((item.ID_LOT_GLOBAL != System.Guid.Empty) && (item.ID_STORE != obj.ID_STORE))
            {
                _message = "Партия не принадлежит выбранному складу";
                _summaryMessage = "Некоторые партии не принадлежат выбранному складу";
            }

        }
    }
}
