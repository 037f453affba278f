/*
 * Row type returned by GetRetailProceeds: operation type, contractor, an Int64 A_COD and three
 * Decimal amounts, one of them a discount.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_RETAIL_PROCEEDS
    {
        public String OPER_TYPE { get; set; }
        public String CONTRACTOR_NAME { get; set; }
        public Int64 A_COD { get; set; }
        public Decimal PROCEEDS_WITH_HDS { get; set; }
        public Decimal DISCOUNT { get; set; }
        public Decimal RPOCEEDS { get; set; }
    }
}
