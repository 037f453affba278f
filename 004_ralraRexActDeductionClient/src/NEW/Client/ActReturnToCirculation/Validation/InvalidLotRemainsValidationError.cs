/*
 * Checks one return item against its QUANTITY_REM limit. For a marked item, the amount compared is
 * the sum of QUANTITY over its Kiz entries. For other items it is the item's own QUANTITY. Amounts
 * equal to the limit pass.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using System.Linq;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class InvalidLotRemainsValidationError : BaseSummaryValidationError
    {
        public InvalidLotRemainsValidationError(ACT_RETURN_TO_CIRCULATION obj, ACT_RETURN_TO_CIRCULATION_ITEM item)
        {
            if (item.IS_KIZ)
            {
                // Example: Kiz quantities 2 and 3 sum to 5. With QUANTITY_REM 4 the texts are set,
                // and with 5 they are not. An empty Kiz list sums to 0 and passes.
                if (item.Kiz.Sum(x => x.QUANTITY) > item.QUANTITY_REM)
                {
                    _message = "Указанное количество превышает максимально допустимое";
                    _summaryMessage = "Указанное количество превышает максимально допустимое";
                }
            }
            else
            {
                // Only this branch reads the item's own QUANTITY. Marked items are judged solely
                // by their Kiz totals.
                if (item.QUANTITY > item.QUANTITY_REM)
                {
                    _message = "Указанное количество превышает максимально допустимое";
                    _summaryMessage = "Указанное количество превышает максимально допустимое";
                }
            }
        }
    }
}
