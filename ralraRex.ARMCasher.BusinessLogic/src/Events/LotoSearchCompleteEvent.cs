/*
 * Marks the end of a lottery card search and keeps the LotoSearchStartEvent that Duration is
 * measured from; no cheque is attached.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение поиска лотерейной карты; Duration — секунды от события начала.
    /// </summary>
    public class LotoSearchCompleteEvent : ArmBusinessEventArgs, IDurationCompleteEventArgs
    {
        public LotoSearchCompleteEvent(LotoSearchStartEvent startEvent)
        {
            StartEvent = startEvent;
        }

        public LotoSearchStartEvent StartEvent { get; private set; }

        public double Duration
        {
            // Subtracts the start event's EventTime from this event's, in seconds. A null start
            // gives 0, and events 0.8 s apart give 0.8.
            get { return StartEvent == null ? 0d : (EventTime - StartEvent.EventTime).TotalSeconds; }
        }

        public override string Description
        {
            get { return "Завершение поиска лотерейной карты"; }
        }
    }
}
