/*
 * Marks the end of a goods search; it holds no cheque, only the ItemSearchStartEvent that Duration
 * is measured from.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение поиска товара; Duration — секунды от события начала.
    /// </summary>
    public class ItemSearchCompleteEvent : ArmBusinessEventArgs, IDurationCompleteEventArgs
    {
        public ItemSearchCompleteEvent(ItemSearchStartEvent startEvent)
        {
            StartEvent = startEvent;
        }

        public ItemSearchStartEvent StartEvent { get; private set; }

        public double Duration
        {
            // Seconds between the start event's EventTime and this event's, or 0 without a start
            // event. A search from 5.0 s to 5.3 s gives 0.3.
            get { return StartEvent == null ? 0d : (EventTime - StartEvent.EventTime).TotalSeconds; }
        }

        public override string Description
        {
            get { return "Завершение поиска товара"; }
        }
    }
}
