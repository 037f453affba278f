/*
 * Validation error that sets its message only when the item's MAIL is null or empty. A value made
 * only of spaces passes.
 */
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client.Validation
{
    using Help = ralraRex.Help.BusinessObjects.Help;
    class InvalidMailValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidMailValidationError(Help item)
        {
            if (string.IsNullOrEmpty(item.MAIL))
            {
                _message = "Не задана почта";
            }
        }
    }
}
