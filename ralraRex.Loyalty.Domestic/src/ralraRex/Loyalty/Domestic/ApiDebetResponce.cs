/*
 * Immutable result of a points debit: transaction id, balance and debited points, all set once by
 * the constructor.
 */
using System;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Результат списания.
    /// </summary>
    public class ApiDebetResponce
    {
        public ApiDebetResponce(Guid transactionId, decimal balance, decimal debitPoints)
        {
            TransactionId = transactionId;
            Balance = balance;
            DebitPoints = debitPoints;
        }

        public Guid TransactionId { get; private set; }
        public decimal Balance { get; private set; }
        public decimal DebitPoints { get; private set; }
    }
}
