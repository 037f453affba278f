/*
 * Carries one cash session's row for replication: register references, opening and closing times,
 * status, and counts and sums of sales, returns, payments, requisitioning and discounts, followed
 * by a parallel set of KKM_ figures. It has no behaviour, and every member except
 * ID_CASH_SESSION_GLOBAL accepts null, so a missing value stays distinct from zero.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class CASH_SESSION : IBaseRepl2Entity
    {
        public string MNEMOCODE { get; set; }
        public Guid? ID_CASH_REGISTER_GLOBAL { get; set; }
        public DateTime? DATE_OPEN { get; set; }
        public DateTime? DATE_CLOSE { get; set; }
        public Int16? STATUS { get; set; }
        public Int32? QUANTITY_SALES { get; set; }
        /// <summary>
        /// Amounts are double, held in binary floating point, so adding 0.1 and 0.2 gives
        /// 0.30000000000000004 rather than exactly 0.3; any rounding of these totals is left to the
        /// code that sums them.
        /// </summary>
        public double? SUM_SALES { get; set; }
        public double? SUM_SALES_CASH { get; set; }
        public double? SUM_SALES_CREDIT { get; set; }
        public Int32? QUANTITY_SALES_RETURNS { get; set; }
        public double? SUM_SALES_RETURNS { get; set; }
        public double? SUM_SALES_RETURNS_CASH { get; set; }
        public double? SUM_SALES_RETURNS_CREDIT { get; set; }
        public double? SUM_PAYMENT { get; set; }
        public Int32? QUANTITY_PAYMENT { get; set; }
        public double? SUM_REQUISITIONING { get; set; }
        public Int32? QUANTITY_REQUISITIONING { get; set; }
        public double? CASH { get; set; }
        public double? RECEIPTS { get; set; }
        public double? SUM_DISCOUNT { get; set; }
        public Int32? ERROR { get; set; }
        /// <summary>
        /// The only non-nullable Guid in the class; CHEQUE carries a property with this same name.
        /// </summary>
        public Guid ID_CASH_SESSION_GLOBAL { get; set; }
        public Guid? ID_USER_CLOSE_GLOBAL { get; set; }
        public double? TRUST_LETTER_SALES { get; set; }
        /// <summary>
        /// Held as text beside ID_CASH_REGISTER_GLOBAL, so the register is recorded both by
        /// reference and by its number.
        /// </summary>
        public string NUMBER_CASH_REGISTER { get; set; }
        public double? NOT_RESET_SUM_OPEN { get; set; }
        public double? NOT_RESET_SUM_CLOSE { get; set; }
        public int? Z_NUMBER { get; set; }
        public double? KKM_SALES_SUM { get; set; }
        public double? KKM_RETURNS_SUM { get; set; }
        public int? KKM_SALES_COUNT { get; set; }
        public int? KKM_RETURNS_COUNT { get; set; }
        public double? KKM_CASH_IN_SUM { get; set; }
        public double? KKM_CASH_OUT_SUM { get; set; }
        public double? KKM_SALES_SUM_CASH { get; set; }
        public double? KKM_SALES_SUM_CARD { get; set; }
        public double? KKM_RETURNS_SUM_CASH { get; set; }
        public double? KKM_RETURNS_SUM_CARD { get; set; }
        public double? KKM_CASH_SUM { get; set; }
        /// <summary>
        /// VAT10 and VAT18 sums are kept per rate for sales and for returns; no field here holds
        /// any other rate.
        /// </summary>
        public double? KKM_SALES_SUM_VAT10 { get; set; }
        public double? KKM_SALES_SUM_VAT18 { get; set; }
        public double? KKM_RETURNS_SUM_VAT10 { get; set; }
        public double? KKM_RETURNS_SUM_VAT18 { get; set; }
        public string KKM_EKLZ_NUM { get; set; }
        public DateTime? KKM_OFD_DOC_DATE { get; set; }
        public int? KKM_OFD_DOC_COUNT { get; set; }
    }
}
