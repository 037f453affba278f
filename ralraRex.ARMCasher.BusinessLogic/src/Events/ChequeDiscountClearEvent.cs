/*
 * Event for clearing a cheque's discounts; it carries only the cheque, not which discounts were
 * removed, plus a fixed Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Отмена скидок по чеку.
    /// </summary>
    public class ChequeDiscountClearEvent : ChequeBEvent
    {
        public ChequeDiscountClearEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Отмена скидок по чеку"; }
        }
    }
}
