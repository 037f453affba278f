/*
 * Event recording that an administrator printed a cheque. Beyond ChequeBEvent, it carries only its
 * fixed Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Печать чека администратором.
    /// </summary>
    public class AdminChequePrintEvent : ChequeBEvent
    {
        public AdminChequePrintEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Печать чека администратором"; }
        }
    }
}
