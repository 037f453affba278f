/*
 * Document-level error raised when ID_CONTRACTOR_TO is 0, that is, when no supplier is selected.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidSupplierValidationError : BaseValidationError
    {
        public InvalidSupplierValidationError(ActReturnToContractor obj)
        {
            if (obj.ID_CONTRACTOR_TO == 0)
            {
                _message = "Не выбран поставщик";
            }
        }
    }
}
