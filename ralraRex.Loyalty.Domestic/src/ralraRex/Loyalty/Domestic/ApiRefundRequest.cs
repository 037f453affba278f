using System;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Запрос возврата операции (начисления или списания) по чеку продажи при чеке возврата.
    /// </summary>
    public class ApiRefundRequest
    {
        public string CardNumber { get; set; }

        /// <summary>
        /// Возвращаемая операция: CHARGE или DEBIT.
        /// </summary>
        public OperationType OperationType { get; set; }

        /// <summary>
        /// Чек продажи.
        /// </summary>
        public Guid BaseChequeId { get; set; }

        /// <summary>
        /// Чек возврата.
        /// </summary>
        public Guid ChequeId { get; set; }
    }
}
