/*
 * Error raised when the document names a receiving contractor that differs from the request's
 * contractor.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Request.Client.Validation
{
    class InvalidContractorToValidationError : BaseValidationError
    {      
        public InvalidContractorToValidationError(IRequestDoc doc, BusinessObjects.REQUEST request)
        {
            if (request == null)
                return;
            
            // A zero or negative IdContractorTo skips the check. For example, 5 against
            // ID_CONTRACTOR 7 sets the message, while 0 does not.
            if (doc.IdContractorTo > 0 && doc.IdContractorTo != request.ID_CONTRACTOR)
                _message = SysMessage.GetMessage("REQUEST_INVALID_CONTRACTOR_TO_VALIDATION");
        }
    }
}
