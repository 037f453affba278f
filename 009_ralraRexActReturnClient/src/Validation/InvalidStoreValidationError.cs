/*
 * Document-level error raised when no store is chosen, which is detected as ID_STORE equal to 0;
 * any other id passes.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Rest;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidStoreValidationError : BaseValidationError
    {
        public InvalidStoreValidationError(ActReturnToContractor obj)
        {
            if (obj.ID_STORE == 0)
            {
                _message = "Не выбран склад";
            }
        }
    }
}
