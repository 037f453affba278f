using System;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Результат возврата. OperationType - выполненная операция: возврат начисления списывает
    /// баллы (REFUND_DEBIT), возврат списания их начисляет (REFUND_CHARGE).
    /// </summary>
    public class ApiRefundResponce
    {
        public ApiRefundResponce(OperationType operationType, Guid transactionId, decimal balance, decimal refundPoints, bool isCanceled)
        {
            OperationType = operationType == OperationType.CHARGE || operationType == OperationType.REFUND_DEBIT
                ? OperationType.REFUND_DEBIT
                : OperationType.REFUND_CHARGE;
            TransactionId = transactionId;
            Balance = balance;
            RefundPoints = refundPoints;
            IsCanceled = isCanceled;
        }

        public OperationType OperationType { get; private set; }
        public Guid TransactionId { get; private set; }
        public decimal Balance { get; private set; }
        public decimal RefundPoints { get; private set; }

        /// <summary>
        /// Возвращать было нечего: операция по чеку продажи уже отменена.
        /// </summary>
        public bool IsCanceled { get; private set; }
    }
}
