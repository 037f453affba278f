/*
 * Event for the start of adding a discount card. Its EventTime is the reference point for
 * AddDiscountCardCompleteEvent.Duration.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало добавления дисконтной карты.
    /// </summary>
    public class AddDiscountCardStartEvent : ChequeBEvent
    {
        public AddDiscountCardStartEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало добавления дисконтной карты"; }
        }
    }
}
