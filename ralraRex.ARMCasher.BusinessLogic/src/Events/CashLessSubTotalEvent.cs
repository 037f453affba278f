/*
 * Subtotal event for cashless payment; it keeps the cheque through ChequeBEvent and has a fixed
 * Description, with CashSubTotalEvent as the cash counterpart.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Подытог: безналичная оплата.
    /// </summary>
    public class CashLessSubTotalEvent : ChequeBEvent
    {
        public CashLessSubTotalEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Подытог: безналичная оплата"; }
        }
    }
}
