/*
 * Event for the end of a cash deposit made by an administrator; it carries the cheque through
 * ChequeBEvent and a fixed Description, separate from CashDepositEndEvent.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение внесения наличных администратором.
    /// </summary>
    public class EndAdminCashDepositEvent : ChequeBEvent
    {
        public EndAdminCashDepositEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Завершение внесения наличных администратором"; }
        }
    }
}
