/*
 * Event for the end of a cash withdrawal made by an administrator; it carries the cheque through
 * ChequeBEvent and a fixed Description, separate from CashWithdrawalEndEvent.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение изъятия наличных администратором.
    /// </summary>
    public class EndAdminCashWithdrawalEvent : ChequeBEvent
    {
        public EndAdminCashWithdrawalEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Завершение изъятия наличных администратором"; }
        }
    }
}
