/*
 * Validation error that sets its message when TimeShiftMoscow lies outside -12..12. Both bounds
 * are allowed, so 12 and -12 pass while 13 or -13 fail.
 */
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client.Validation
{
    using Help = ralraRex.Help.BusinessObjects.Help;
    class InvalidShiftValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidShiftValidationError(Help item)
        {
            if (item.TimeShiftMoscow < -12 || item.TimeShiftMoscow > 12)
            {
                _message = "Модуль разницы с МСК не может превышать 12";
            }
        }
    }
}
