/*
 * Event raised when a deferred cheque is saved; it carries that cheque through ChequeBEvent, with
 * DepositedChequeLoadEvent for the loading side.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Отложенный чек сохранён.
    /// </summary>
    public class DepositedChequeSaveEvent : ChequeBEvent
    {
        public DepositedChequeSaveEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Отложенный чек сохранён"; }
        }
    }
}
