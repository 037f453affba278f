/*
 * Marks the end of a card terminal payment and keeps the matching start event, so that Duration
 * shows how long the terminal step took.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение оплаты через платёжный терминал; Duration — секунды от события начала.
    /// </summary>
    public class CardTerminalPrintCompleteEvent : ChequeBEvent, IDurationCompleteEventArgs
    {
        public CardTerminalPrintCompleteEvent(CHEQUE cheque, CardTerminalPrintStartEvent startEvent)
            : base(cheque)
        {
            StartEvent = startEvent;
        }

        public CardTerminalPrintStartEvent StartEvent { get; private set; }

        public double Duration
        {
            // Seconds between this event's inherited EventTime and the start event's EventTime, or
            // 0 when no start event was passed. For example, a start at 12:00:01.0 and this event
            // at 12:00:03.5 give 2.5.
            get { return StartEvent == null ? 0d : (EventTime - StartEvent.EventTime).TotalSeconds; }
        }

        public override string Description
        {
            get { return "Завершение оплаты через платёжный терминал"; }
        }
    }
}
