/*
 * Event for a cashier login; it carries a cheque through ChequeBEvent and a constant Description,
 * with CashierLogoutEvent as the counterpart.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Вход кассира.
    /// </summary>
    public class CashierLoginEvent : ChequeBEvent
    {
        public CashierLoginEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Вход кассира"; }
        }
    }
}
