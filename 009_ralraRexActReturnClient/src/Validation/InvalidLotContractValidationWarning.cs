/*
 * Same contract comparison and message as the error class, but raised as a warning; lines flagged
 * IS_IMPORT_REMAINS are skipped.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidLotContractValidationWarning : BaseValidationWarning
    {
        public InvalidLotContractValidationWarning(ActReturnToContractor obj, ActReturnToContractorItem item)
        {
            if (!item.IS_IMPORT_REMAINS && item.ID_CONTRACTS_GLOBAL != obj.ID_CONTRACTS_GLOBAL)
            {
                _message = "Договор, указанный в партии не совпадает с договором, указанным в документе";
            }
        }
    }
}
