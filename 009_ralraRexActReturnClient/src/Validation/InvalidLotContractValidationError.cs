/*
 * Per-line error: the line's ID_CONTRACTS_GLOBAL must equal the document's. Lines flagged
 * IS_IMPORT_REMAINS are never checked.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidLotContractValidationError : BaseValidationError
    {
        public InvalidLotContractValidationError(ActReturnToContractor obj, ActReturnToContractorItem item)
        {
            if (!item.IS_IMPORT_REMAINS && item.ID_CONTRACTS_GLOBAL != obj.ID_CONTRACTS_GLOBAL)
            {
                _message = "Договор, указанный в партии не совпадает с договором, указанным в документе";
            }
        }
    }
}
