/*
 * Event for a cheque cancellation; it stores the cancelled cheque through ChequeBEvent and returns
 * a constant Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Отмена чека.
    /// </summary>
    public class ChequeCancelEvent : ChequeBEvent
    {
        public ChequeCancelEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Отмена чека"; }
        }
    }
}
