/*
 * Event for giving change on a purchase; it carries only the cheque through ChequeBEvent, not the
 * change amount.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Сдача с покупки.
    /// </summary>
    public class RentingEvent : ChequeBEvent
    {
        public RentingEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Сдача с покупки"; }
        }
    }
}
