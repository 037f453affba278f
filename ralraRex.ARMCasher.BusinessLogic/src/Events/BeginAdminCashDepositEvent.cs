/*
 * Event argument for the start of a cash deposit by an administrator; it passes the given cheque
 * to ChequeBEvent and adds a fixed description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало внесения наличных администратором.
    /// </summary>
    public class BeginAdminCashDepositEvent : ChequeBEvent
    {
        public BeginAdminCashDepositEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало внесения наличных администратором"; }
        }
    }
}
