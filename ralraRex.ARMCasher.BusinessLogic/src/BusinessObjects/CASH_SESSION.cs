/*
 * Holds one cash register shift's identifiers, opening time and running totals as plain settable
 * properties. The class computes and checks nothing, so the code that fills it must keep the
 * counts, sums and cash balance consistent with each other.
 */
using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Кассовая смена рабочего места: реквизиты смены и её итоги (продажи, возвраты, внесения,
    /// изъятия, наличные в кассе), по которым печатаются X- и Z-отчёты.
    /// </summary>
    public class CASH_SESSION
    {
        public long ID_CASH_SESSION { get; set; }

        public Guid ID_CASH_SESSION_GLOBAL { get; set; }

        public long ID_CASH_REGISTER { get; set; }

        public long ID_USER_DATA { get; set; }

        public long ID_FOLDER { get; set; }

        public DateTime DATE_OPEN { get; set; }

        /// <summary>
        /// Each operation kind has an int count and a decimal sum as separate properties; updating
        /// one does not change the other.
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

        public decimal SUM_PAYMENT { get; set; }

        public int QUANTITY_REQUISITIONING { get; set; }

        public decimal SUM_REQUISITIONING { get; set; }

        public decimal SUM_DISCOUNT { get; set; }

        public decimal CASH { get; set; }
    }
}
