/*
 * Event for the start of a cash withdrawal; CashWithdrawalEndEvent holds no reference to it, so no
 * Duration is derived for the pair.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало изъятия наличных.
    /// </summary>
    public class CashWithdrawalBeginEvent : ChequeBEvent
    {
        public CashWithdrawalBeginEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало изъятия наличных"; }
        }
    }
}
