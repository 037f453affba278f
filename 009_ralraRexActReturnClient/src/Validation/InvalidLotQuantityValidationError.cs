/*
 * Per-line summary error raised when the requested quantity exceeds the remaining stock.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidLotQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidLotQuantityValidationError(ActReturnToContractor obj, ActReturnToContractorItem item)
        {
            // The test is strictly greater: QUANTITY 5 against QUANTITY_REM 3 fails, while 3
            // against 3 passes.
            if (item.QUANTITY > item.QUANTITY_REM)
            {
                _message = "Недостаточно товара на складе";
                _summaryMessage = "Недостаточно товара на складе";
            }
        }
    }
}
