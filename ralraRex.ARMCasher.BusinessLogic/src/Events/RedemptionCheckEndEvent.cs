/*
 * Event for the end of a return cheque; it carries that cheque through ChequeBEvent and keeps no
 * link to RedemptionCheckBeginEvent.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение чека возврата.
    /// </summary>
    public class RedemptionCheckEndEvent : ChequeBEvent
    {
        public RedemptionCheckEndEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Завершение чека возврата"; }
        }
    }
}
