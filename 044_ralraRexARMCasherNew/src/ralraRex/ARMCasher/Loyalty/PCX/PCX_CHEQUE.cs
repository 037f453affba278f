using System;

namespace ralraRex.ARMCasher.Loyalty.PCX
{
    /// <summary>
    /// Операция процессинга программы лояльности по чеку (таблица PCX_CHEQUE): клиент программы
    /// (CLIENT_ID, вид CLIENT_ID_TYPE = LoyaltyType) и транзакция процессинга.
    /// </summary>
    public class PCX_CHEQUE
    {
        public Guid ID_CHEQUE_GLOBAL { get; set; }

        /// <summary>Вид программы лояльности (LoyaltyType).</summary>
        public int CLIENT_ID_TYPE { get; set; }

        /// <summary>Идентификатор клиента в программе (номер карты, телефон).</summary>
        public string CLIENT_ID { get; set; }

        /// <summary>Номер транзакции процессинга.</summary>
        public string TRANSACTION_ID { get; set; }

        public string CARD_NUMBER { get; set; }
    }
}
