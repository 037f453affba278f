/*
 * Event for the completion of a cheque; it holds the cheque through ChequeBEvent and returns a
 * constant Description text.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение чека.
    /// </summary>
    public class EndChequeEvent : ChequeBEvent
    {
        public EndChequeEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Завершение чека"; }
        }
    }
}
