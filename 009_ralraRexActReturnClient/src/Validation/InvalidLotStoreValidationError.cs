/*
 * Per-line summary error raised when the line's store differs from the document's store.
 * IS_IMPORT_REMAINS lines are checked too, unlike in the supplier and contract checks.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidLotStoreValidationError : BaseSummaryValidationError
    {
        public InvalidLotStoreValidationError(ActReturnToContractor obj, ActReturnToContractorItem item)
        {
            if (obj.ID_STORE != item.ID_STORE)
            {
                _message = "Партия не принадлежат выбранному складу";
                _summaryMessage = "Не все подобранные партии принадлежат выбранному складу";
            }
        }
    }
}
