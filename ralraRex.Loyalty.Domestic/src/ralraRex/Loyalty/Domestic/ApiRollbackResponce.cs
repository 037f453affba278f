/*
 * Immutable result of a transaction rollback: transaction id and balance, fixed by the constructor
 * because the setters are private.
 */
using System;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Результат отмены транзакции.
    /// </summary>
    public class ApiRollbackResponce
    {
        public ApiRollbackResponce(Guid transactionId, decimal balance)
        {
            TransactionId = transactionId;
            Balance = balance;
        }

        public Guid TransactionId { get; private set; }
        public decimal Balance { get; private set; }
    }
}
