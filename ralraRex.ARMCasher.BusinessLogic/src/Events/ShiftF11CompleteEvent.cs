/*
 * Marks the end of posting a cheque with Shift+F11 and keeps the matching ShiftF11StartEvent from
 * which Duration is derived.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение проведения чека (Shift+F11); Duration — секунды от события начала.
    /// </summary>
    public class ShiftF11CompleteEvent : ChequeBEvent, IDurationCompleteEventArgs
    {
        public ShiftF11CompleteEvent(CHEQUE cheque, ShiftF11StartEvent startEvent)
            : base(cheque)
        {
            StartEvent = startEvent;
        }

        public ShiftF11StartEvent StartEvent { get; private set; }

        public double Duration
        {
            // Seconds from the start event's EventTime to this event's, or 0 without a start
            // event. Three seconds of posting gives 3.
            get { return StartEvent == null ? 0d : (EventTime - StartEvent.EventTime).TotalSeconds; }
        }

        public override string Description
        {
            get { return "Завершение проведения чека (Shift+F11)"; }
        }
    }
}
