/*
 * Subtotal event for cash payment; it keeps the cheque through ChequeBEvent and has a fixed
 * Description, with CashLessSubTotalEvent as the cashless counterpart.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Подытог: оплата наличными.
    /// </summary>
    public class CashSubTotalEvent : ChequeBEvent
    {
        public CashSubTotalEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Подытог: оплата наличными"; }
        }
    }
}
