/*
 * Row type returned by GetTradeReport: document and supplier header fields, then amount groups
 * suffixed _10, _18 and _0.
 */
using ralraRex.MetaData.Core;
using System;

namespace ralraRex.Export.BusinessObjects
{
    public class DATA_TRADE_REPORT
    {
        public String TYPEDOC { get; set; }
        /// <summary>
        /// CODESUP is a decimal, not text or an integer, unlike the other identifier-like fields
        /// here.
        /// </summary>
        public decimal CODESUP { get; set; }
        public DateTime DATESUP { get; set; }
        public String NUMSUP { get; set; }
        public String SUPINN { get; set; }
        public String NAMESUB1 { get; set; }
        public String NAMESUB2 { get; set; }
        public DateTime DATEREG { get; set; }
        public String NDOK { get; set; }
        public decimal SUMZAK_10 { get; set; }
        public decimal SUMROZ_10 { get; set; }
        public decimal NDSZ_10 { get; set; }
        public decimal NDSS_10 { get; set; }
        public decimal NDSR_10 { get; set; }
        public decimal DISC_10 { get; set; }
        public decimal SUMZAK_18 { get; set; }
        public decimal SUMROZ_18 { get; set; }
        public decimal NDSZ_18 { get; set; }
        public decimal NDSS_18 { get; set; }
        public decimal NDSR_18 { get; set; }
        public decimal DISC_18 { get; set; }
        /// <summary>
        /// The _0 group has only the SUMZAK, SUMROZ and DISC columns and no NDS counterparts,
        /// unlike the _10 and _18 groups.
        /// </summary>
        public decimal SUMZAK_0 { get; set; }
        public decimal SUMROZ_0 { get; set; }
        public decimal DISC_0 { get; set; }
    }
}
