/*
 * Marks the start of cheque printing; pass this instance to ChequePrintCompleteEvent so that its
 * Duration can be measured.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало печати чека.
    /// </summary>
    public class ChequePrintStartEvent : ChequeBEvent
    {
        public ChequePrintStartEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало печати чека"; }
        }
    }
}
