/*
 * Event for printing an X report; it carries no cheque, only a constant Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Печать X-отчёта.
    /// </summary>
    public class XReportPrintEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Печать X-отчёта"; }
        }
    }
}
