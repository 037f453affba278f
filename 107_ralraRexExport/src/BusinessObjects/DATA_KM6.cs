/*
 * Row type returned by GetKM6, one record per result row of USP_EXPORT_KM6. Amounts come as a
 * total plus NDS10 and NDS18 parts, repeated for proceeds, refunds and their card variants, and
 * then further NDS sums.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_KM6
    {
        public String DOC_NUMBER { get; set; }
        public DateTime DOC_DATE { get; set; }
        public String KKM_NUMBER { get; set; }
        public String Z_REPORT_NUMBER { get; set; }
        /// <summary>
        /// Unlike the close and last-cheque values below, the session open date is typed as String,
        /// so no DateTime parsing or formatting applies to it.
        /// </summary>
        public String SESSION_OPEN_DATE { get; set; }
        public Decimal SUM_PROCEEDS { get; set; }
        public Decimal SUM_PROCEEDS_NDS10 { get; set; }
        public Decimal SUM_PROCEEDS_NDS18 { get; set; }
        public Decimal SUM_REFUND { get; set; }
        public Decimal SUM_REFUND_NDS10 { get; set; }
        public Decimal SUM_REFUND_NDS18 { get; set; }
        public Decimal SUM_CARD_PROCEEDS { get; set; }
        public Decimal SUM_CARD_PROCEEDS_NDS10 { get; set; }
        public Decimal SUM_CARD_PROCEEDS_NDS18 { get; set; }
        public Decimal SUM_CARD_REFUND { get; set; }
        public Decimal SUM_CARD_REFUND_NDS10 { get; set; }
        public Decimal SUM_CARD_REFUND_NDS18 { get; set; }
        /// <summary>
        /// The date and time of the last cheque are two separate DateTime properties, as are the
        /// session close date and time below.
        /// </summary>
        public DateTime LAST_SESSION_CHEQUE_DATE { get; set; }
        public DateTime LAST_SESSION_CHEQUE_TIME { get; set; }
        public DateTime SESSION_CLOSE_DATE { get; set; }
        public DateTime SESSION_CLOSE_TIME { get; set; }
        public String CASHIER_NAME { get; set; }
        public Decimal NDS10_SUM { get; set; }
        public Decimal NDS18_SUM { get; set; }
        public Decimal NDS10_CARD_SUM { get; set; }
        public Decimal NDS18_CARD_SUM { get; set; }
        public Decimal REFUND_NDS10_SUM { get; set; }
        public Decimal REFUND_NDS18_SUM { get; set; }
        public Decimal REFUND_NDS10_CARD_SUM { get; set; }
        public Decimal REFUND_NDS18_CARD_SUM { get; set; }
    }
}
