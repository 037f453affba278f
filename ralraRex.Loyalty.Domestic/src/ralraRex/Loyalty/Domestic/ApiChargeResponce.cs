/*
 * Immutable result of a points charge: transaction id, balance and charged points.
 */
using System;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Результат начисления.
    /// </summary>
    public class ApiChargeResponce
    {
        public ApiChargeResponce(Guid transactionId, decimal balance, decimal chargedPoints)
        {
            TransactionId = transactionId;
            Balance = balance;
            ChargedPoints = chargedPoints;
        }

        /// <summary>
        /// The setters are private, so only the constructor assigns these values and they stay as
        /// built.
        /// </summary>
        public Guid TransactionId { get; private set; }
        public decimal Balance { get; private set; }
        public decimal ChargedPoints { get; private set; }
    }
}
