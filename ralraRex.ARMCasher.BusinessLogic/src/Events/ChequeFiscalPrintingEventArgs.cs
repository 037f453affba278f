using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Фискальная печать чека.
    /// </summary>
    public class ChequeFiscalPrintingEventArgs : ChequeBEvent
    {
        public ChequeFiscalPrintingEventArgs(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Фискальная печать чека"; }
        }
    }
}
