/*
 * Event raised when adding a discount card finishes. It keeps the matching start event and derives
 * Duration from the two EventTime values.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение добавления дисконтной карты; Duration — секунды от события начала.
    /// </summary>
    public class AddDiscountCardCompleteEvent : ChequeBEvent, IDurationCompleteEventArgs
    {
        public AddDiscountCardCompleteEvent(CHEQUE cheque, AddDiscountCardStartEvent startEvent)
            : base(cheque)
        {
            StartEvent = startEvent;
        }

        public AddDiscountCardStartEvent StartEvent { get; private set; }

        public double Duration
        {
            // Without a start event, Duration is 0. Otherwise a start at 1.5 s and a completion at
            // 4 s on the same clock give 2.5.
            get { return StartEvent == null ? 0d : (EventTime - StartEvent.EventTime).TotalSeconds; }
        }

        public override string Description
        {
            get { return "Завершение добавления дисконтной карты"; }
        }
    }
}
