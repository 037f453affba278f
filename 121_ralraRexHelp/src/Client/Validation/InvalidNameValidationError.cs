/*
 * Validation error that sets its message only when the item's NAME is null or empty. A value made
 * only of spaces passes.
 */
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client.Validation
{
    using Help = ralraRex.Help.BusinessObjects.Help;
    class InvalidNameValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidNameValidationError(Help item)
        {
            if (string.IsNullOrEmpty(item.NAME))
            {
                _message = "Не задано имя";
            }
        }
    }
}
