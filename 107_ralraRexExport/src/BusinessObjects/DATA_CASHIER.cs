/*
 * Row type GetCashierReport fills from USP_EXPORT_CASHIER, with an Int64 A_COD, three text columns
 * and four Decimal sums.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_CASHIER
    {
        public Int64 A_COD { get; set; }
        public String CONTRACTOR_NAME { get; set; }
        public String USER_NUM { get; set; }
        public String USER_FULL_NAME { get; set; }
        public Decimal SUPPLIER_DRUG_SUM { get; set; }
        public Decimal SUPPLIER_SUM { get; set; }
        public Decimal SALE_DRUG_SUM { get; set; }
        public Decimal SALE_SUM { get; set; }
    }
}
