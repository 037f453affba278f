/*
 * Internal card sale event: it passes the cheque, paid sum, card type and number unchanged to
 * CardSaleBEvent, and only its Description differs from the other card sales.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Продажа по внутренней карте.
    /// </summary>
    public class InternalCreditCardSaleEvent : CardSaleBEvent
    {
        public InternalCreditCardSaleEvent(CHEQUE cheque, decimal paySum, string cardType, string cardNum)
            : base(cheque, paySum, cardType, cardNum)
        {
        }

        public override string Description
        {
            get { return "Продажа по внутренней карте"; }
        }
    }
}
