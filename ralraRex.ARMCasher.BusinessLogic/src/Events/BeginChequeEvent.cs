/*
 * Event argument for the start of a new cheque; it passes the given cheque to ChequeBEvent and
 * adds a fixed description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало чека.
    /// </summary>
    public class BeginChequeEvent : ChequeBEvent
    {
        public BeginChequeEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало чека"; }
        }
    }
}
