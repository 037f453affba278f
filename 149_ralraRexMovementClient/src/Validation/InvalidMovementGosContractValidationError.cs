/*
 * Checks how a movement and its lines are tied to a state contract (ГК). The header check rejects
 * a contract that the controller does not allow, and rejects line links when the header has no
 * contract. The line check requires a link where one is allowed and forbids a second one.
 */
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Ошибка некорретного ГК
    /// </summary>
    internal class InvalidMovementGosContractValidationError : BaseValidationError
    {
        public InvalidMovementGosContractValidationError(MovementController controller, MOVEMENT movement)
        {
            // The two tests need opposite values of IdGosContract, so at most one of the two
            // messages is ever set.
            if (!controller.CanSelectGosContract(movement) && movement.IdGosContract != Guid.Empty)
                _message = "ГК не может быть выбран";
            if (movement.IdGosContract == Guid.Empty && movement.Items.Any(x => x.IdGosContractGoods != Guid.Empty))
                _message = "Партии не дожны быть привязаны к ГК";
        }
    }

    /// <summary>
    /// Ошибка некорретного ГК
    /// </summary>
    public class InvalidMovementItemGosContractValidationError : BaseSummaryValidationError
    {
        public InvalidMovementItemGosContractValidationError(MovementController controller, MOVEMENT movement, MOVEMENT_ITEM item)
        {
            // Fires only when a contract can be selected, the header has none, and neither the lot
            // nor the line carries one; otherwise, a header contract together with a lot contract
            // counts as a double assignment.
            if (controller.CanSelectGosContract(movement) && movement.IdGosContract == Guid.Empty && item.LotIdGosContractGoods == Guid.Empty && item.IdGosContractGoods == Guid.Empty)
            {
                _message = "Нет привязки к ГК";
                _summaryMessage = "Некоторые партии не привязаны к ГК";
            }
            else if (movement.IdGosContract != Guid.Empty && item.LotIdGosContractGoods != Guid.Empty)
            {
                _message = "Для партии уже указан ГК";
                _summaryMessage = "Для некоторых партий ГК уже указан";
            }
        }
    }
}
