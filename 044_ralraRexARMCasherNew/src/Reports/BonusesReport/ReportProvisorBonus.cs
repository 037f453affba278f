/*
 * Displays bonus data for one user through a local RDLC report in a viewer window. The constructor
 * resolves the report file and throws if it is absent, so a bad path fails before any window
 * opens; ShowReport then binds the table, the user-name parameter and the print layout.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using ralraRex.CommonEx.Reporting;
using ralraRex.Interfaces;
using Microsoft.Reporting.WinForms;

namespace ralraRex.ARMCasherNew.Reports.BonusesReport
{
    class ReportProvisorBonus
    {
        private readonly string _userName;
        private readonly DataTable _data2;

        private readonly string reportFile;
        private readonly string reportFileName = "ProvisorBonus.rdlc";

        public ReportProvisorBonus(string userName, DataTable data2)
        {
            _userName = userName;
            _data2 = data2;

            reportFile = Utils.AppDir(Path.Combine("Reports", "BonusReport", reportFileName));

            if (!File.Exists(reportFile))
            {
                throw new Exception(String.Format("Не найден файл {0}", reportFileName));
            }
        }

        public void ShowReport()
        {
            ReportFormNew rep = new ReportFormNew();
            // This name must match the dataset name in the RDLC file, or the report cannot bind
            // the table.
            rep.ReportViewer.LocalReport.DataSources.Add(
                new ReportDataSource("ProvisorBonus_DS_Table", _data2));
            rep.ReportViewer.LocalReport.ReportPath = reportFile;

            // This runs after ReportPath is assigned, so the definition declaring USER_NAME is
            // already loaded.
            var param = new ReportParameter("USER_NAME", _userName);
            rep.ReportViewer.LocalReport.SetParameters(new[] { param });

            rep.ReportViewer.SetDisplayMode(DisplayMode.PrintLayout);

            rep.ReportFormName = "Просмотр бонусов провизору";
            // Show is non-modal, so this method returns while the window stays open.
            rep.Show();
        }
    }
}
