/*
 * Event for applying a discount to a cheque; it carries only the cheque, not the discount itself,
 * plus a fixed Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Применение скидки к чеку.
    /// </summary>
    public class ChequeDiscountApplyEvent : ChequeBEvent
    {
        public ChequeDiscountApplyEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Применение скидки к чеку"; }
        }
    }
}
