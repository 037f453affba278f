/*
 * Marks the start of opening a cash session; pass it to OpenCashSessionCompleteEvent to obtain the
 * Duration.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало открытия кассовой смены.
    /// </summary>
    public class OpenCashSessionStartEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Начало открытия кассовой смены"; }
        }
    }
}
