using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Оплата чека одним способом: PaySum — сумма этой оплаты.
    /// </summary>
    public abstract class PaymentEvent : ChequeBEvent
    {
        protected PaymentEvent(CHEQUE cheque, decimal paySum)
            : base(cheque)
        {
            PaySum = (double)paySum;
        }

        public double PaySum { get; private set; }
    }
}
