/*
 * Bank card sale event: it passes the cheque, paid sum, card type and number unchanged to
 * CardSaleBEvent and only sets the Description text.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Продажа по банковской карте.
    /// </summary>
    public class CreditCardSaleEvent : CardSaleBEvent
    {
        public CreditCardSaleEvent(CHEQUE cheque, decimal paySum, string cardType, string cardNum)
            : base(cheque, paySum, cardType, cardNum)
        {
        }

        public override string Description
        {
            get { return "Продажа по банковской карте"; }
        }
    }
}
