/*
 * Holds three per-row checks on marked rows of an inventory document, each setting a row message
 * and a summary message when it fails. The first flags a counted quantity above the remaining
 * quantity. The second hands a sum check to the marking utility when scanning is not required and
 * there is a shortage. The third, switched on by a system option, warns when fewer marks were
 * scanned than remain.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Inventory.Client.InventoryVed.New.Server;
using ralraRex.Kiz.Presentations.BasePresentations;
using System.Linq;
using ralraRex.MetaData;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidInventoryVedItemKizQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidInventoryVedItemKizQuantityValidationError(INVENTORY_VED obj, INVENTORY_VED_ITEM item)
        {
            // Example: remaining 5 with counted 6 fails, while counted 5 passes.
            if (item.IS_KIZ && item.QUANTITY_REM < item.QUANTITY)
            {
                _message = "Фактическое количество КИЗ больше документального";
                _summaryMessage = "Для некоторых строк фактическое количество КИЗ больше документального";
            }
        }
    }

    class InvalidInventoryVedItemKizValidationError : BaseSummaryValidationError
    {
        public InvalidInventoryVedItemKizValidationError(INVENTORY_VED obj, INVENTORY_VED_ITEM item)
        {
            if (!obj.REQUIRED_SCAN_KIZ && item.QUANTITY_SHORTAGE() > 0 && item.IS_KIZ)
            {
                GTINUtilsEx.KizEntityValidateBySumQty<INVENTORY_VED_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
                // Any non-blank message from the helper is replaced by one fixed text, while the
                // helper's summary message is kept.
                if (!string.IsNullOrWhiteSpace(_message))
                    _message = "По строке маркированного товара имеется расхождение, необходимо отсканировать КИЗ";
            }
        }
    }

    class InvalidInventoryVedItemKizValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidInventoryVedItemKizValidationWarning(INVENTORY_VED obj, INVENTORY_VED_ITEM item)
        {
            if (INVENTORY_VED_BL.SysOptionKizInventoryWarning)
            {
                if (item.IS_KIZ && item.QUANTITY_REM > 0)
                {
                    // Scanned mark quantities are summed and truncated to a whole number, while
                    // the remaining quantity is compared untruncated. For example, remaining 10
                    // against 7 scanned gives a warning showing 10 and 7.
                    var count = (int)item.Kiz.Sum(x => x.QUANTITY);
                    if (item.QUANTITY_REM > count)
                    {
                        _message = $"Недостаточное кол-во отсканированных КИЗ: на остатках - {((int)item.QUANTITY_REM)}, отсканировано - {count}";
                        _summaryMessage = "В описи имеются маркированные позиции с недостаточным кол-вом отсканированных КИЗ";
                    }
                }
            }
        }
    }    
}
