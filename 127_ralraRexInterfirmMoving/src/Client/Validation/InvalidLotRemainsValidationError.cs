/*
 * Line validation that the moved quantity does not exceed what the stock allows.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidLotRemainsValidationError : BaseSummaryValidationError
    {
        public InvalidLotRemainsValidationError(INTERFIRM_MOVING movement, INTERFIRM_MOVING_ITEM item)
        {
            // QUANTITY_RES is added only when the movement has a request ID. For example, with
            // MAX_ALLOWED_QUANTITY 5, QUANTITY_RES 3 and QUANTITY 7, the line passes with a
            // request (7 ≤ 8) and fails without one (7 > 5).
            if (item.QUANTITY > item.MAX_ALLOWED_QUANTITY + ( movement.ID_MOVEMENT_REQUEST_GLOBAL == Guid.Empty ? 0 : item.QUANTITY_RES ) )
            {
                _message = "Недостаточно товара на складе";
                _summaryMessage = "Недостаточно товара на складе";
            }
        }
    }
}
