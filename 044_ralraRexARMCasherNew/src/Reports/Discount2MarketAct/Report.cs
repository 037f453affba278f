/*
 * Two report wrappers each bind a caller-supplied DataTable to an RDLC file under
 * Reports/Discount2MarketAct and show it in print layout in a ReportFormNew. The bonuses report
 * resolves and checks its file in the constructor, so a missing file fails at construction, and it
 * passes the user name as USER_NAME. The acts report checks its file on each ShowReport call and
 * sets no parameters.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ralraRex.CommonEx.Reporting;
using ralraRex.Interfaces;
using Microsoft.Reporting.WinForms;

namespace ralraRex.ARMCasherNew.Reports.Discount2MarketAct
{
    /// <summary>
    /// Список возможных бонусов за акционной товар
    /// </summary>
    class ReportDiscount2MarketActBonuses
    {
        private readonly string _userName;
        private readonly DataTable _data2;
        /// <summary>
        /// Resolved once in the constructor and reused by every ShowReport call.
        /// </summary>
        private readonly string reportFile;
        private readonly string reportFileName = "Discount2MarketActBonuses.rdlc";

        public ReportDiscount2MarketActBonuses(string userName, DataTable data2)
        {
            _userName = userName;
            _data2 = data2;
            reportFile = Utils.AppDir(Path.Combine("Reports", "Discount2MarketAct", reportFileName));
            if (!File.Exists(reportFile))
            {
                throw new Exception($"Не найден файл {reportFileName}");
            }
        }

        public void ShowReport()
        {
            var report = new ReportFormNew();
            // The data source name must match the dataset name declared in the RDLC file.
            report.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("Discount2MarketActBonuses_DS_Table1", _data2));
            report.ReportViewer.LocalReport.ReportPath = reportFile;

            var rUserName = new ReportParameter("USER_NAME", _userName);
            // Set after ReportPath is assigned, because SetParameters checks parameter names
            // against the loaded report definition.
            report.ReportViewer.LocalReport.SetParameters(new ReportParameter[] { rUserName });
            
            report.ReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            report.ReportFormName = "Просмотр бонусов за продажи акционных товаров";
            report.Show();
        }
    }

    /// <summary>
    /// Shows the promotions table; unlike the bonuses report, a missing file is found only when
    /// ShowReport runs.
    /// </summary>
    class ReportDiscount2MarketActs
    {
        private readonly DataTable _data;
        private readonly string reportFileName = "Discount2MarketActs.rdlc";

        public ReportDiscount2MarketActs(DataTable data)
        {
            _data = data;
        }

        public void ShowReport()
        {
            string reportFile = Utils.AppDir(Path.Combine("Reports", "Discount2MarketAct", reportFileName));
            if (!File.Exists(reportFile))
            {
                throw new Exception($"Не найден файл {reportFileName}");
            }

            var report = new ReportFormNew();
            // Bound under the name Table0, which the RDLC file has to use for its dataset.
            report.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("Table0", _data));
            report.ReportViewer.LocalReport.ReportPath = reportFile;
            report.ReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            report.ReportFormName = "Акции сегодня";
            report.Show();
        }
    }
}
