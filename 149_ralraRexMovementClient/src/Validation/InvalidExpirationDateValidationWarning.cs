/*
 * Warns when a line has no usable expiration date; the test gets both the line's BEST_BEFORE and
 * the destination store id.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Movement.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Movement.Client.Validation
{

    /// <summary>
    /// Предупреждение о том, что нет срока годности
    /// </summary>
    internal class InvalidExpirationDateValidationWarning : BaseValidationWarning
    {
        public InvalidExpirationDateValidationWarning(MOVEMENT obj, MOVEMENT_ITEM item)
        {
            // When the date passes the test, the warning message stays unset.
            if (!MovementItemUtils.IsInvalidExpirationDate(item.BEST_BEFORE, obj.ID_STORE_TO))
                return;

            _message = "Незаполненный срок годности у препарата";
        }
    }
}
