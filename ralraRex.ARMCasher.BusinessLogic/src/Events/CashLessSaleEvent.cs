/*
 * Records a cashless payment of a cheque: PaymentEvent stores paySum as the double PaySum, and the
 * inherited DbName gives the journal code CashLessSale.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Безналичная продажа: PaySum — сумма оплаты этим способом.
    /// </summary>
    public class CashLessSaleEvent : PaymentEvent
    {
        public CashLessSaleEvent(CHEQUE cheque, decimal paySum)
            : base(cheque, paySum)
        {
        }

        public override string Description
        {
            get { return "Безналичная продажа"; }
        }
    }
}
