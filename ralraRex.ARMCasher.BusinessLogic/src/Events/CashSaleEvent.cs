using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Продажа за наличные: PaySum — сумма оплаты этим способом.
    /// </summary>
    public class CashSaleEvent : PaymentEvent
    {
        public CashSaleEvent(CHEQUE cheque, decimal paySum)
            : base(cheque, paySum)
        {
        }

        public override string Description
        {
            get { return "Продажа за наличные"; }
        }
    }
}
