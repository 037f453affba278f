using System.Collections.Generic;
using System.Linq;
using ralraRex.Dictionary.Server;
using Xunit;
using Row = ralraRex.Dictionary.Server.CASH_SESSION_BL.CashSessionReportRow;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The shift reports the till prints before its Z report (CashSessionManager.PrintYReport,
    /// PrintSectionReport) from the shift's cheque lines: returns are subtracted, annulled cheques
    /// only make the cancelled total, lines group by VAT rate and by section.
    /// </summary>
    public class CashSessionReportTests
    {
        private static readonly List<Row> Rows = new List<Row>
        {
            new Row { CHEQUE_TYPE = "SALE", DOCUMENT_STATE = "PRINTED", VAT_SAL = 10, SECTION_NUMBER = 1, SUMM = 90, SUMM_DISCOUNT = 10 },
            new Row { CHEQUE_TYPE = "SALE", DOCUMENT_STATE = "SAVE_SERVER", VAT_SAL = 20, SECTION_NUMBER = 2, SUMM = 50 },
            new Row { CHEQUE_TYPE = "RETURN", DOCUMENT_STATE = "PRINTED", VAT_SAL = 10, SECTION_NUMBER = 1, SUMM = 30 },
            new Row { CHEQUE_TYPE = "SALE", DOCUMENT_STATE = "DEL", VAT_SAL = 10, SECTION_NUMBER = 1, SUMM = 40 },
        };

        [Fact]
        public void YReportSumsSalesLessReturnsByVatRate()
        {
            var data = CASH_SESSION_BL.ToYReportData(Rows);

            Assert.Equal(new[] { 10, 20 }, data.Select(d => d.TAX_RATE));
            Assert.Equal(new[] { 60m, 50m }, data.Select(d => d.SUM));
        }

        [Fact]
        public void SectionReportSplitsDiscountAndCountsAnnulledChequesApart()
        {
            decimal canceled;
            var section = CASH_SESSION_BL.ToSectionReportData(Rows, out canceled).First(d => d.SECTION_NUMBER == 1);

            Assert.Equal(40m, canceled);
            Assert.Equal(70m, section.SUMM);
            Assert.Equal(10m, section.SUMM_DISCOUNT);
            Assert.Equal(60m, section.SUMM_RESULT);
        }
    }
}
