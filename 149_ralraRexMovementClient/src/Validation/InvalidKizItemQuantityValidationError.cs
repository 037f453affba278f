/*
 * Flags a line with any KIZ code whose DENOMINATOR is above 1 and whose REMAIN is below its
 * QUANTITY. KizDisassemblingValidation applies the same test to single codes, but this class does
 * not check IS_KIZ.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Movement.BusinessObjects;
using System.Linq;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Ошибка при невалидном количестве товара
    /// </summary>
    internal class InvalidKizItemQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidKizItemQuantityValidationError(MOVEMENT obj, MOVEMENT_ITEM item)
        {
            // Example: DENOMINATOR 10, REMAIN 3, QUANTITY 5 fails; a code with DENOMINATOR 1 never
            // fails, whatever its remain.
            if (!item.Kiz.Any(x => x.DENOMINATOR > 1 && x.REMAIN < x.QUANTITY))
                return;

            _message = "У некоторых КИЗ-ов недостаточно товара на складе";
            _summaryMessage = "У некоторых позиций недостаточно КИЗ-ов на складе";
        }
    }
}
