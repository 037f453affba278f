/*
 * Event for the start of a cash deposit; it carries the cheque through ChequeBEvent and returns a
 * fixed Russian Description text.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало внесения наличных.
    /// </summary>
    public class CashDepositBeginEvent : ChequeBEvent
    {
        public CashDepositBeginEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало внесения наличных"; }
        }
    }
}
