/*
 * Error raised when the document's receiving store differs from the request's store. A null
 * request, or an IdStoreTo of zero or below, skips the check.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Request.Client.Validation
{
    class InvalidStoreToValidationError : BaseValidationError
    {
        public InvalidStoreToValidationError(IRequestDoc doc, BusinessObjects.REQUEST request)
        {
            if (request == null)
                return;

            if (doc.IdStoreTo > 0 && doc.IdStoreTo != request.ID_STORE)
                _message = SysMessage.GetMessage("REQUEST_INVALID_STORE_TO_VALIDATION");
        }
    }
}
