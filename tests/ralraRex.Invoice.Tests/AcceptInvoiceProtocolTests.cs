using System.Data;
using Microsoft.Reporting.WinForms;
using ralraRex.CommonEx.Reporting;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class AcceptInvoiceProtocolTests
    {
        /// <summary>
        /// The acceptance protocol's window as AcceptInvoiceForm.PrintReport opens it (its layout from
        /// the program's folder, a plain Show), with the rows USP_ACCEPT_INVOICE_PROTOCOL would return.
        /// </summary>
        [Fact]
        public void TheProtocolShowsItsRowsWhenItsWindowIsShown()
        {
            var rows = new DataTable();
            rows.Columns.Add("GOODS_NAME");
            rows.Rows.Add("Аспирин");
            using (var form = new ReportFormNew())
            {
                form.ReportPath = Utils.AppDir("AcceptInvoiceProtocol.rdlc");
                form.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("AcceptInvoiceProtocolDS_T1", rows));
                form.Show();
                Assert.Contains("Аспирин", form.ReportViewer.Controls[0].Text);
            }
        }
    }
}
