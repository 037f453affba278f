/*
 * Row type returned by GetStock. A_COD is a String here, whereas DATA_CASHIER and DATA_MARGIN hold
 * it as a 64-bit integer.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_STOCK
    {
        public String A_COD { get; set; }
        public String CONTRACTOR_NAME { get; set; }
        public Decimal SUMM_SALE_WITH_NDS { get; set; }
        public Decimal SUMM_SUPPLIER_WITH_NDS { get; set; }
        public Decimal SUMM_SUPPLIER { get; set; }
        public Decimal SUMM_MARGIN { get; set; }
    }
}
