/*
 * Event for the start of the discount calculation. Its EventTime is the reference point for
 * ApplyDiscountCompleteEvent.Duration.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало расчёта скидок.
    /// </summary>
    public class ApplyDiscountStartEvent : ChequeBEvent
    {
        public ApplyDiscountStartEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало расчёта скидок"; }
        }
    }
}
