/*
 * Event for the end of a cash deposit; it holds the cheque through ChequeBEvent and only overrides
 * Description with fixed text.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Завершение внесения наличных.
    /// </summary>
    public class CashDepositEndEvent : ChequeBEvent
    {
        public CashDepositEndEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Завершение внесения наличных"; }
        }
    }
}
