/*
 * Flags a movement line whose goods already appear in the document, and its summary message ties
 * the rule to robot stores; MovementItemUtils.IsDuplicateGood makes the decision.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Ошибка при повторе товара
    /// </summary>
    internal class DuplicateGoodsValidationError : BaseSummaryValidationError
    {
        public DuplicateGoodsValidationError(MOVEMENT obj, MOVEMENT_ITEM item)
        {
            // When the goods do not repeat, both messages stay unset.
            if (!MovementItemUtils.IsDuplicateGood(obj, item))
                return;

            _message = "Товар уже присутствует в документе";
            _summaryMessage = "На склад робот нельзя перемещать больше одной партии каждого товара";
        }
    }
}
