/*
 * Row type returned by GetWholesaleProceeds: document type, a text A_COD, contractor name and INN,
 * buyer name and one Decimal sum.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_WHOLESALE_PROCEEDS
    {
        public String DOC_TYPE { get; set; }
        public String A_COD { get; set; }
        public String CONTRACTOR_NAME { get; set; }
        public String CONTRACTOR_INN { get; set; }
        public String BUYER_NAME { get; set; }
        public Decimal SUMM { get; set; }
    }
}
