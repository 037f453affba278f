/*
 * Flags a return item whose QUANTITY is zero or negative. It sets a row message and a shared
 * summary text. It takes only the item, not the act, and sets no upper bound.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class InvalidQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidQuantityValidationError(ACT_RETURN_TO_CIRCULATION_ITEM item)
        {
            if (item.QUANTITY <= 0)
            {
                _message = "Указано неверное количество товара";
                _summaryMessage = "Для некоторых строк документа указано неверное количество товара";
            }
        }
    }
}
