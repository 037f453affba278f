/*
 * Event recording that an administrator printed a copy of a cheque. It adds only a fixed
 * Description to ChequeBEvent.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Печать копии чека администратором.
    /// </summary>
    public class AdminChequeCopyPrintEvent : ChequeBEvent
    {
        public AdminChequeCopyPrintEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Печать копии чека администратором"; }
        }
    }
}
