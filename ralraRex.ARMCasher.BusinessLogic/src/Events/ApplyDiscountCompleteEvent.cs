/*
 * Event raised when the discount calculation finishes. It keeps the matching start event to
 * measure how long the calculation took.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение расчёта скидок; Duration — секунды от события начала.
    /// </summary>
    public class ApplyDiscountCompleteEvent : ChequeBEvent, IDurationCompleteEventArgs
    {
        public ApplyDiscountCompleteEvent(CHEQUE cheque, ApplyDiscountStartEvent startEvent)
            : base(cheque)
        {
            StartEvent = startEvent;
        }

        public ApplyDiscountStartEvent StartEvent { get; private set; }

        public double Duration
        {
            // Without a start event, Duration is 0. Otherwise it is the EventTime gap in seconds,
            // so 3 s after the start gives 3.0.
            get { return StartEvent == null ? 0d : (EventTime - StartEvent.EventTime).TotalSeconds; }
        }

        public override string Description
        {
            get { return "Завершение расчёта скидок"; }
        }
    }
}
