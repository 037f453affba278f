/*
 * Event for printing a cheque on the cash register (ККМ); it carries the cheque through
 * ChequeBEvent and a constant Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Печать чека на ККМ.
    /// </summary>
    public class ChequePrintEvent : ChequeBEvent
    {
        public ChequePrintEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Печать чека на ККМ"; }
        }
    }
}
