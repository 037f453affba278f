/*
 * Plain data object: every value is set from outside and none is computed here, so CASH is not
 * derived from the sales, returns, deposit and withdrawal sums.
 */
using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Итоги кассовой смены для X- и Z-отчётов.
    /// </summary>
    public class KKM_CASH_SESSION
    {
        public long ID_CASH_SESSION { get; set; }

        /// <summary>
        /// Guid identity kept alongside the long ID_CASH_SESSION; nothing here keeps the two
        /// consistent.
        /// </summary>
        public Guid ID_CASH_SESSION_GLOBAL { get; set; }

        public long ID_CASH_REGISTER { get; set; }

        public long ID_USER_DATA { get; set; }

        public long ID_FOLDER { get; set; }

        public DateTime DATE_OPEN { get; set; }

        /// <summary>
        /// Each QUANTITY_* int count pairs with a decimal SUM_* total, and the pairs are not
        /// checked against each other.
        /// </summary>
        public int QUANTITY_SALES { get; set; }

        public decimal SUM_SALES { get; set; }

        public decimal SUM_SALES_CASH { get; set; }

        public decimal SUM_SALES_CARD { get; set; }

        public int QUANTITY_SALES_RETURNS { get; set; }

        public decimal SUM_SALES_RETURNS { get; set; }

        public decimal SUM_SALES_RETURNS_CASH { get; set; }

        public decimal SUM_SALES_RETURNS_CARD { get; set; }

        public int QUANTITY_PAYMENT { get; set; }

        /// <summary>Сумма внесений.</summary>
        public decimal SUM_PAYMENT { get; set; }

        public int QUANTITY_REQUISITIONING { get; set; }

        /// <summary>Сумма изъятий.</summary>
        public decimal SUM_REQUISITIONING { get; set; }

        public decimal SUM_DISCOUNT { get; set; }

        /// <summary>Наличные в кассе.</summary>
        public decimal CASH { get; set; }
    }
}
