/*
 * Checks a picked lot's expiry date against the expiry limit set on the movement request.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidItemBestBeforeValidationError : BaseSummaryValidationError
    {
        public InvalidItemBestBeforeValidationError(MOVEMENT_REQUEST request, MOVEMENT_REQUEST_ITEM_LOT lotItem)
        {
            // DateTime.MinValue means the lot has no expiry date. A set date is compared with the
            // request's BEST_BEFORE, and equal dates pass. For example, a lot expiring one day
            // before the limit gets the second pair of messages.
            if (lotItem.BEST_BEFORE == DateTime.MinValue)
            {
                _message = "Не указан срок годности";
                _summaryMessage = "Для некоторых позиций не указан срок годности";
            }
            else if (lotItem.BEST_BEFORE < request.BEST_BEFORE)
            {
                _message = "Срок годности меньше чем требуется";
                _summaryMessage = "Для некоторых позиций указан неверный срок годности";
            }
        }
    }
}
