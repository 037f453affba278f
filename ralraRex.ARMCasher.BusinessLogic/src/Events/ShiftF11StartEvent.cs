/*
 * Marks the start of posting a cheque with Shift+F11; ShiftF11CompleteEvent takes this instance to
 * compute its Duration.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало проведения чека (Shift+F11).
    /// </summary>
    public class ShiftF11StartEvent : ChequeBEvent
    {
        public ShiftF11StartEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало проведения чека (Shift+F11)"; }
        }
    }
}
