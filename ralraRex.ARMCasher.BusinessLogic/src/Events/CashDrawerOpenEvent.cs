/*
 * Event for a cash drawer opening, separate from the automatic one; it stores the cheque through
 * ChequeBEvent and returns a constant Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Открытие денежного ящика.
    /// </summary>
    public class CashDrawerOpenEvent : ChequeBEvent
    {
        public CashDrawerOpenEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Открытие денежного ящика"; }
        }
    }
}
