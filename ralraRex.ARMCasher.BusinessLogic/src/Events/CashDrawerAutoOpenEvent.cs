/*
 * Event raised when the cash drawer opens automatically; it holds the cheque through ChequeBEvent
 * and has a constant Description, with nothing else added.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Автоматическое открытие денежного ящика.
    /// </summary>
    public class CashDrawerAutoOpenEvent : ChequeBEvent
    {
        public CashDrawerAutoOpenEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Автоматическое открытие денежного ящика"; }
        }
    }
}
