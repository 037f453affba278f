/*
 * Validation error that sets its message only when the item's DATE has zero ticks, which is
 * DateTime's default value, DateTime.MinValue.
 */
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client.Validation
{
    using Help = ralraRex.Help.BusinessObjects.Help;
    class InvalidDateValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidDateValidationError(Help item)
        {
            if (item.DATE.Ticks == 0)
            {
                _message = "Не задана дата";
            }
        }
    }
}
