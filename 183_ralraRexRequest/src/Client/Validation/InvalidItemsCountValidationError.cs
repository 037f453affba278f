using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Request.Client.Validation
{
    class InvalidItemsCountValidationError : BaseValidationError
    {
        public InvalidItemsCountValidationError(BusinessObjects.REQUEST request)
        {
            // Checks the store, not the item count, though the message key speaks of items.
            if (request.ID_STORE <= 0)
                _message = SysMessage.GetMessage("REQUEST_INVALID_ITEMS_COUNT_VALIDATION");
        }
    }
}
