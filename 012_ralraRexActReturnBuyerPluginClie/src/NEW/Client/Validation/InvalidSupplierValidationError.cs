/*
 * Goods lines with ID_GOODS above zero and ID_SUPPLIER zero get an error. Lines with goods id zero
 * or below may lack a supplier.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidSupplierValidationError : BaseSummaryValidationError
    {
        public InvalidSupplierValidationError(ACT_RETURN_FROM_BUYER_ITEM item)
        {
            if (item.ID_SUPPLIER == 0 && item.ID_GOODS > 0)
            {
                _message = "У товара не указан поставщик";
                _summaryMessage = "У некоторых товаров не указан поставщик";
            }
        }
    }
}
