/*
 * Discount card sale event: it passes the cheque, paid sum, card type and number unchanged to
 * CardSaleBEvent and differs from the other card sales only in Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Продажа по дисконтной карте.
    /// </summary>
    public class DiscountCardSaleEvent : CardSaleBEvent
    {
        public DiscountCardSaleEvent(CHEQUE cheque, decimal paySum, string cardType, string cardNum)
            : base(cheque, paySum, cardType, cardNum)
        {
        }

        public override string Description
        {
            get { return "Продажа по дисконтной карте"; }
        }
    }
}
