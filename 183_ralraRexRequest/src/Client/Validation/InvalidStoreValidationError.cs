/*
 * Error set when the request has no valid store, meaning ID_STORE is zero or negative; otherwise
 * no message is set.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Request.Client.Validation
{
    class InvalidStoreValidationError : BaseValidationError
    {
        public InvalidStoreValidationError(BusinessObjects.REQUEST request)
        {
            if (request.ID_STORE <= 0)
                _message = SysMessage.GetMessage("REQUEST_INVALID_STORE_VALIDATION");
        }
    }
}
