/*
 * Builds and shows the optics order receipt for one record identified by a global id. ShowReport
 * loads saved parameters from the client database and uses them to query the report database. The
 * user then edits them in a design dialog, and the edited parameters are saved back. It re-queries
 * with them and binds six result tables to a local report definition read from the application
 * folder. A wait cursor stays up throughout, and any exception reaches the caller as a
 * ReportException carrying the original message.
 */
namespace ralraRex.ARMCasherNew
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using ralraRex.ARMUtils;
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Reporting;
    using ralraRex.Interfaces;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using ralraRex.Server.Core;
    using Microsoft.Reporting.WinForms;

    public class OptikaReport
    {
        private static readonly string reportFileName = "OptikaReport.rdlc";

        public void ShowReport(Guid id_global, bool reportForSession)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                IREPORTS_BL data = BLProviderEx.Instance.GetBL(typeof(REPORTS_BL)) as IREPORTS_BL;
                string clientConnectionString = MultiServerBL.ClientConnectionString;
                // The id wrapped in an XML fragment is the request for the load query and the
                // fallback request for the first read.
                string xmldata = "<XML><ID_GLOBAL>{0}</ID_GLOBAL></XML>";
                xmldata = string.Format(xmldata, id_global);
                DataSet set = null;
                try
                {
                    // If a table comes back, its first cell replaces the request, so stored
                    // parameters drive the next query. Any exception here, including one from an
                    // empty first table, is swallowed and the id-only XML is kept.
                    set = data.GetData("REP_LOAD_OPTIKA_REPORT_INFO", xmldata, clientConnectionString);
                    if (set.Tables.Count > 0)
                    {
                        xmldata = set.Tables[0].Rows[0][0].GetString();
                    }
                }
                catch
                {
                }
                // Reads use this connection, while loading and saving parameters use the client
                // connection.
                string reportConnection = DBUtils.ConnectionString;
                try
                {
                    set = data.GetData("REP_GET_OPTIKA_REPORT_INFO", xmldata, reportConnection);
                }
                catch
                {
                    throw new Exception("Ошибка в получении данных из БД");
                }
                // A missing or empty result ends the method quietly, before the dialog is shown.
                if (set == null)
                {
                    return;
                }
                if (set.Tables.Count == 0)
                {
                    return;
                }
                frmOptikaReportDesign design = new frmOptikaReportDesign();
                design.LoadInfo(set);
                if (design.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The dialog's XMLDATA is a format string whose {0} placeholder receives the id.
                xmldata = string.Format(design.XMLDATA, id_global);
                try
                {
                    // A failed save is ignored, and the report is still built from the edited
                    // parameters.
                    data.GetData("REP_SAVE_OPTIKA_REPORT_INFO", xmldata, clientConnectionString);
                }
                catch
                {
                }
                set = data.GetData("REP_GET_OPTIKA_REPORT_INFO", xmldata, reportConnection);
                ReportFormNew form = new ReportFormNew();
                // A non-empty result is expected to hold six tables, bound by index to the data
                // set names the report definition uses.
                if (set.Tables.Count > 0)
                {
                    form.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("OPTIKA_REPORT_CHEQUE_INFO", set.Tables[0]));
                    form.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("OPTIKA_REPORT_CHEQUE_ITEM", set.Tables[1]));
                    form.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("OPTIKA_REPORT_CONTRACTOR_INFO", set.Tables[2]));
                    form.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("OPTIKA_REPORT_CLIENT_INFO", set.Tables[3]));
                    form.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("OPTIKA_REPORT_PARAM_GROUP1", set.Tables[4]));
                    form.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("OPTIKA_REPORT_PARAM_GROUP2", set.Tables[5]));
                }
                else
                {
                    MessageBox.Show("Нет данных", "Pharmacy Desk", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The definition is looked up as Reports/OptikaReport/OptikaReport.rdlc under the
                // application directory.
                string reportPath = ralraRex.Interfaces.Utils.AppDir(Path.Combine("Reports", "OptikaReport", reportFileName));
                if (!File.Exists(reportPath))
                {
                    throw new Exception(string.Format("Не найден файл {0}", reportFileName));
                }
                form.ReportViewer.LocalReport.ReportPath = reportPath;
                form.ReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                form.ReportFormName = "Квитанция заказ Оптика";
                // Show is non-modal, so the method returns and restores the cursor while the
                // report window stays open.
                form.Show();
            }
            catch (Exception exception)
            {
                throw new ralraRex.Common.Exceptions.ReportException(exception.Message);
            }
            finally
            {
                Cursor.Current = current;
            }
        }
    }
}
