/*
 * Row type returned by GetCash: one amount with a contractor Guid and an Int64 register id.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_CASH
    {
        public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public Int64 ID_CASH_REGISTER { get; set; }
        public Decimal SUMM { get; set; }
    }
}
