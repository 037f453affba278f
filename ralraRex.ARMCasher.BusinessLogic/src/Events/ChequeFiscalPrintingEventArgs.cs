/*
 * Event for fiscal printing of a cheque; besides the fixed Description it adds Cheque, a typed
 * name for the inherited Item.
 */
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

        /// <summary>Печатаемый чек.</summary>
        public CHEQUE Cheque
        {
            // Returns the same object as Item, so Cheque and Item on this event always give the
            // same cheque.
            get { return Item; }
        }

        public override string Description
        {
            get { return "Фискальная печать чека"; }
        }
    }
}
