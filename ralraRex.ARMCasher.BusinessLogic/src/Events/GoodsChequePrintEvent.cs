/*
 * Event for printing a goods receipt for a cheque; it carries the cheque through ChequeBEvent and
 * returns a constant Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Печать товарного чека.
    /// </summary>
    public class GoodsChequePrintEvent : ChequeBEvent
    {
        public GoodsChequePrintEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Печать товарного чека"; }
        }
    }
}
