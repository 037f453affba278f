/*
 * Row type returned by GetRefunChequeList for USP_EXPORT_REFUND_CHEQUE_LIST.
 */
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_REFUND_CHEQUE
    {
        /// <summary>
        /// The document, Z, producer and cheque numbers are all held as String, so none of them is
        /// treated as a number.
        /// </summary>
        public String DOC_NUMBER { get; set; }
        public DateTime DOC_DATE { get; set; }
        public String Z_NUMBER { get; set; }
        public String PRODUCER_NUMBER { get; set; }
        public Decimal SUM_CHEQUE { get; set; }
        public Decimal SUM_NDS10 { get; set; }
        public Decimal SUM_NDS18 { get; set; }
        public String NAME_CASH_REGISTER { get; set; }
        public String KKM_CHEQUE_NUMBER { get; set; }
        public String KKM_BASE_CHEQUE_NUMBER { get; set; }
    }
}
