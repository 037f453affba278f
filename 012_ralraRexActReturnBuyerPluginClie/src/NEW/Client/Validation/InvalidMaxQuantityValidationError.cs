/*
 * Per item, errors when QUANTITY exceeds MAX_RETURN_QTY, setting both the line message and the
 * summary text.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidMaxQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidMaxQuantityValidationError(ACT_RETURN_FROM_BUYER_ITEM item)
        {
            // Lines with an empty lot Guid are exempt. With max 5, a quantity of 5 passes and 6
            // fails.
            if (item.QUANTITY > item.MAX_RETURN_QTY && item.ID_LOT_GLOBAL != System.Guid.Empty)
            {
                _message = "Указанное количество превышает максимально допустимое";
                _summaryMessage = "Для некоторых строк документа указанное количество превышает максимально допустимое";
            }
        }
    }
}
