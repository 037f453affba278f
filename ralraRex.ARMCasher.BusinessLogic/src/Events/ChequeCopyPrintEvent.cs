/*
 * Event for printing a copy of a cheque; it carries the cheque through ChequeBEvent and returns a
 * constant Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Печать копии чека.
    /// </summary>
    public class ChequeCopyPrintEvent : ChequeBEvent
    {
        public ChequeCopyPrintEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Печать копии чека"; }
        }
    }
}
