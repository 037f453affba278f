/*
 * Marks the end of cheque printing and keeps the matching ChequePrintStartEvent, from which
 * Duration is derived.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение печати чека; Duration — секунды от события начала.
    /// </summary>
    public class ChequePrintCompleteEvent : ChequeBEvent, IDurationCompleteEventArgs
    {
        public ChequePrintCompleteEvent(CHEQUE cheque, ChequePrintStartEvent startEvent)
            : base(cheque)
        {
            StartEvent = startEvent;
        }

        public ChequePrintStartEvent StartEvent { get; private set; }

        public double Duration
        {
            // Seconds from the start event's EventTime to this event's, or 0 when no start event
            // was passed. A print that takes 1.2 s gives 1.2.
            get { return StartEvent == null ? 0d : (EventTime - StartEvent.EventTime).TotalSeconds; }
        }

        public override string Description
        {
            get { return "Завершение печати чека"; }
        }
    }
}
