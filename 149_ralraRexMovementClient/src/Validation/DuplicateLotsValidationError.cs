/*
 * Flags a lot that was picked into the movement more than once;
 * MovementItemUtils.IsDuplicateLotFrom makes the decision from the whole document and the current
 * line.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Ошибка при дублировании партии
    /// </summary>
    internal class DuplicateLotsValidationError : BaseSummaryValidationError
    {
        public DuplicateLotsValidationError(MOVEMENT obj, MOVEMENT_ITEM item)
        {
            // A line whose lot does not repeat returns before any message is assigned.
            if (!MovementItemUtils.IsDuplicateLotFrom(obj, item))
                return;

            _message = "Партия подобрана в документ несколько раз";
            _summaryMessage = "Некоторые партии подобраны в документ несколько раз";
        }
    }
}
