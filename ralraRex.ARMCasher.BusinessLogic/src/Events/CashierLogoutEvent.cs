/*
 * Event for a cashier logout; it carries a cheque through ChequeBEvent and a constant Description,
 * with CashierLoginEvent as the counterpart.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Выход кассира.
    /// </summary>
    public class CashierLogoutEvent : ChequeBEvent
    {
        public CashierLogoutEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Выход кассира"; }
        }
    }
}
