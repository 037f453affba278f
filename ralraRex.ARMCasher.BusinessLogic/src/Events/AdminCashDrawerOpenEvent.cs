/*
 * Event recording that an administrator opened the cash drawer. It adds only a fixed Description
 * to the cheque held by ChequeBEvent.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Открытие денежного ящика администратором.
    /// </summary>
    public class AdminCashDrawerOpenEvent : ChequeBEvent
    {
        public AdminCashDrawerOpenEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Открытие денежного ящика администратором"; }
        }
    }
}
