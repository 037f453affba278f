/*
 * Per-line summary error for a non-positive quantity: 0 or -1 fails, and any amount above zero
 * passes. Remaining stock is not considered here.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidQuantityValidationError(ActReturnToContractorItem item)
        {
            if (item.QUANTITY <= 0)
            {
                _message = "Указано неверное количество товара";
                _summaryMessage = "Для некоторых строк документа, указано неверное количество товара";
            }
        }
    }
}
