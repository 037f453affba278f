/*
 * Row type returned by GetInOut: document type and supplier text, three separate DateTime columns,
 * and one Decimal document sum.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_IN_OUT
    {
        public String DOC_TYPE { get; set; }
        public String SUPPLIER_NAME { get; set; }
        public String SUPPLIER_INN { get; set; }
        public DateTime DOCUMENT_DATE { get; set; }
        public DateTime ACC_DOCUMENT_DATE { get; set; }
        public DateTime DATE_PAYMENT { get; set; }
        public Decimal SUM_DOC { get; set; }
    }
}
