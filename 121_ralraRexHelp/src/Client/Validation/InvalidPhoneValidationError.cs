/*
 * Validation error that sets its message only when the item's Phone is null or empty. A value made
 * only of spaces passes.
 */
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client.Validation
{
    using Help = ralraRex.Help.BusinessObjects.Help;
    class InvalidPhoneValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidPhoneValidationError(Help item)
        {
            if (string.IsNullOrEmpty(item.Phone))
            {
                _message = "Не задан телефон";
            }
        }
    }
}
