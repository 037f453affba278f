/*
 * Event for the start of a return cheque; it carries that cheque through ChequeBEvent, with
 * RedemptionCheckEndEvent for the end.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало чека возврата.
    /// </summary>
    public class RedemptionCheckBeginEvent : ChequeBEvent
    {
        public RedemptionCheckBeginEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Начало чека возврата"; }
        }
    }
}
