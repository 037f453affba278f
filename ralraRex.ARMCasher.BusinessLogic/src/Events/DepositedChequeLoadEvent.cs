/*
 * Event raised when a deferred cheque is loaded; it carries that cheque through ChequeBEvent, with
 * DepositedChequeSaveEvent for the saving side.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Отложенный чек загружен.
    /// </summary>
    public class DepositedChequeLoadEvent : ChequeBEvent
    {
        public DepositedChequeLoadEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Отложенный чек загружен"; }
        }
    }
}
