/*
 * Request-level error that sets its message only when Items is empty; a request with one line or
 * more passes.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Request.Client.Validation
{
    class InvalidItemsCountValidationError : BaseValidationError
    {
        public InvalidItemsCountValidationError(BusinessObjects.REQUEST request)
        {
            // A request without lines fails.
            if (request.Items.Count == 0)
                _message = SysMessage.GetMessage("REQUEST_INVALID_ITEMS_COUNT_VALIDATION");
        }
    }
}
