/*
 * Validation error that sets its message only when the item's NUMBER is null or empty. A value
 * made only of spaces passes.
 */
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client.Validation
{
    using Help = ralraRex.Help.BusinessObjects.Help;
    class InvalidNumberValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidNumberValidationError(Help item)
        {
            if (string.IsNullOrEmpty(item.NUMBER))
            {
                _message = "Не задан номер";
            }
        }
    }
}
