/*
 * Event argument for the start of a cash withdrawal by an administrator; it passes the given
 * cheque to ChequeBEvent and adds a fixed description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало изъятия наличных администратором.
    /// </summary>
    public class BeginAdminCashWithdrawalEvent : ChequeBEvent
    {
        public BeginAdminCashWithdrawalEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало изъятия наличных администратором"; }
        }
    }
}
