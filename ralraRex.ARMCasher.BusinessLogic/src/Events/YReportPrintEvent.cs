/*
 * Event for printing the per-section report; it carries no cheque, only a constant Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Печать отчёта по секциям.
    /// </summary>
    public class YReportPrintEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Печать отчёта по секциям"; }
        }
    }
}
