/*
 * Flat card record that joins owner name, global ids, barcode, status, validity dates, points
 * balance, phone and transaction counters, with no logic of its own.
 */
using System;

namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Карта лояльности с данными её владельца и счёта.
    /// </summary>
    public class Card
    {
        public string FIRST_NAME { get; set; }
        public string LAST_NAME { get; set; }
        public string PATRONYMIC { get; set; }
        public Guid ID_LD_CARD_GLOBAL { get; set; }
        public Guid ID_LD_CLIENT_GLOBAL { get; set; }
        public Guid ID_LD_TARIFF_GLOBAL { get; set; }
        public string BARCODE { get; set; }
        public LoyaltyCardStatus CARD_STATUS { get; set; }
        /// <summary>
        /// These dates are nullable, so a missing start, end or blocked date stays null rather than
        /// taking a default date.
        /// </summary>
        public DateTime? DATE_START { get; set; }
        public DateTime? DATE_END { get; set; }
        public DateTime? DATE_BLOCKED { get; set; }
        /// <summary>
        /// Баланс баллов.
        /// </summary>
        public decimal BALANCE { get; set; }
        public string PHONE { get; set; }
        /// <summary>
        /// Plain int counters with no range checks in this type.
        /// </summary>
        public int TRANSACTIONS_COUNT_IN_DAY { get; set; }
        public int TRANSACTIONS_COUNT_IN_MONTH { get; set; }
    }
}
