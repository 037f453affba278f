/*
 * Marks the end of opening a cash session and keeps its OpenCashSessionStartEvent, so that
 * Duration reports how long the opening took.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение открытия кассовой смены; Duration — секунды от события начала.
    /// </summary>
    public class OpenCashSessionCompleteEvent : ArmBusinessEventArgs, IDurationCompleteEventArgs
    {
        public OpenCashSessionCompleteEvent(OpenCashSessionStartEvent startEvent)
        {
            StartEvent = startEvent;
        }

        public OpenCashSessionStartEvent StartEvent { get; private set; }

        public double Duration
        {
            // Seconds between the two EventTime values, or 0 when no start event was given.
            // Starting at 30.0 s and finishing at 34.5 s gives 4.5.
            get { return StartEvent == null ? 0d : (EventTime - StartEvent.EventTime).TotalSeconds; }
        }

        public override string Description
        {
            get { return "Завершение открытия кассовой смены"; }
        }
    }
}
