/*
 * Requests the rep_KM3 data set from the reports business layer with an XML parameter string,
 * binds its first two tables to the KM3 RDLC report, totals the SUMM column of the second table
 * and passes that total in text form as the SUMM report parameter. The report form is then shown
 * without waiting for it to close. A wait cursor is set for the whole call and restored in
 * finally. Any failure, including a missing report file, reaches the caller as a ReportException
 * built from the message alone.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Reporting;
using ralraRex.Common.Exceptions;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Microsoft.Reporting.WinForms;
using Utils = ralraRex.Interfaces.Utils;

namespace ralraRex.ARMCasherNew
{
	public class RepKM3
    {
        public void ShowReport(Guid id_global, bool reportForSession)
        {
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var LBL = BLProviderEx.Instance.GetBL(typeof(ralraRex.Server.Core.REPORTS_BL)) as ralraRex.Server.Core.IREPORTS_BL;
                string sXml = "<xml><id_global>{0}</id_global><chek>{1}</chek></xml>";
                // The flag is written as 1 or 0, so reportForSession true gives <chek>1</chek>
                // next to the id.
                sXml = string.Format(sXml, id_global, (reportForSession ? 1 : 0));
                System.Data.DataSet ds = LBL.GetData("rep_KM3", sXml, MultiServerBL.ServerConnectionString);

                ReportFormNew report = new ReportFormNew();

                if (ds.Tables.Count > 0)
                {
                    // These data source names have to match the dataset names inside KM3.rdlc, or
                    // the report cannot bind them.
                    report.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("KM3_DS_Table", ds.Tables[0]));
                    report.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("KM3_DS_Table1", ds.Tables[1]));
                }
                else
                {
                    // An empty result stops here without creating a visible form; the finally
                    // block still restores the cursor.
                    MessageBox.Show("Нет данных", "F3 TAIL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                decimal summ = 0;
                int count = 0;
                // GetDecimal turns DBNull into 0, so SUMM values 100, DBNull and 50.5 give a total
                // of 150.5.
                foreach (DataRow rec in ds.Tables[1].Rows)
                {
                    summ += Reports.Global.GetDecimal(rec, "SUMM");
                    count += 1;
                }
                // The decimal total is cast to double before RusCurrency.Str formats it for the
                // SUMM parameter.
                string AncVal = ralraRex.Reports.Client.RusCurrency.Str((double)summ);

                string reportFile = Utils.AppDir(Path.Combine("Reports", "KM3", reportFileName));
                // The file is looked up under Reports/KM3 in the application directory, and only
                // after the data has been loaded.
                if (!File.Exists(reportFile))
                {
                    throw new Exception(string.Format("Не найден файл {0}", reportFileName));
                }
                report.ReportViewer.LocalReport.ReportPath = reportFile;
                ReportParameter rSumm = new ReportParameter("SUMM", AncVal);
                report.ReportViewer.LocalReport.SetParameters(new ReportParameter[] { rSumm });
                report.ReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                string reportFormat = "Отчёт КM3'";
                report.ReportFormName = reportFormat;
                report.Show();
            }
            catch (Exception ex)
            {
                throw new ReportException(ex.Message);
            }
            finally
            {
                Cursor.Current = cur;
            }
        }

        static readonly string reportFileName = "KM3.rdlc";
	}
}
