/*
 * Event for printing a Z report; it holds no cheque data, only a constant Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Печать Z-отчёта.
    /// </summary>
    public class ZReportPrintEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Печать Z-отчёта"; }
        }
    }
}
