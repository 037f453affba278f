/*
 * Error set when the request has no valid contractor, meaning ID_CONTRACTOR is zero or negative;
 * otherwise no message is set.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Request.Client.Validation
{
    class InvalidContractorValidationError : BaseValidationError
    {
        public InvalidContractorValidationError(BusinessObjects.REQUEST request)
        {
            if (request.ID_CONTRACTOR <= 0)
                _message = SysMessage.GetMessage("REQUEST_INVALID_CONTRACTOR_VALIDATION");
        }
    }
}
