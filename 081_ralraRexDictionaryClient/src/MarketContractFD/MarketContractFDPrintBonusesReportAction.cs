namespace ralraRex.Dictionary.Client.MarketContractFD
{
    using ralraRex.CommonEx.Reporting;
    using ralraRex.MetaData.Core;
    using Microsoft.Reporting.WinForms;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Renders one PDF per legal entity from the bonus data filtered by the grid's first filter.
    /// </summary>
    public class MarketContractFDPrintBonusesReportAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            BonusesReportDataSet bonusesReportDataSet = new BonusesReportDataSet();
            List<DataTable> source = new List<DataTable>();
            DataTable destination = null;
            // Both date bounds read @DATE_FROM, so the query and the date range in the title get
            // the same date twice.
            MetaParameter parameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@DATE_FROM"));
            MetaParameter parameter2 = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@DATE_FROM"));
            MetaParameter parameter3 = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@NAME"));
            MetaParameter parameter4 = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@PRODUCER"));
            MetaParameter parameter5 = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@GUID_STORE"));
            MetaParameter parameter6 = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@LEGAL_NAME"));
            // Each parameter must exist and hold a value that parses: a missing name gives null
            // and throws, and @GUID_STORE must be a valid Guid string.
            DataTable garroNexMarketingEventGroupByLegalName = GARRONEX_MARKETING_BL.GetGarroNexMarketingEventGroupByLegalName(DateTime.Parse(parameter.Value2.ToString()), DateTime.Parse(parameter2.Value2.ToString()), parameter3.Value2.ToString(), parameter4.Value2.ToString(), new Guid(parameter5.Value2.ToString()), parameter6.Value2.ToString());
            string str = null;
            FormProgressReport report = null;
            try
            {
                // Splits the rows into one table per legal entity; a new table starts only when
                // LEGAL_NAME changes from the previous row, so rows must come grouped by legal
                // name or one entity is split into several tables.
                foreach (DataRow row2 in garroNexMarketingEventGroupByLegalName.Rows)
                {
                    if (str != row2["LEGAL_NAME"].ToString())
                    {
                        // Only the column schema is copied, so ItemArray below can fill the new
                        // row position by position.
                        destination = new DataTable();
                        foreach (DataColumn column in garroNexMarketingEventGroupByLegalName.Columns)
                        {
                            DataColumn column2 = new DataColumn(column.ColumnName, column.DataType);
                            destination.Columns.Add(column2);
                        }
                        source.Add(destination);
                    }
                    DataRow newRow = destination.NewRow();
                    newRow.ItemArray = row2.ItemArray;
                    destination.Rows.Add(newRow);
                    str = row2["LEGAL_NAME"].ToString();
                }
                ReportFormNew new2 = new ReportFormNew();
                new2.ReportViewer.LocalReport.ReportPath = Directory.GetCurrentDirectory() + @"\ReportMarketingFD.rdlc";
                PageSettings pageSettings = new PageSettings();
                pageSettings.Landscape = true;
                // Sizes are in hundredths of an inch; with Landscape set the long side lies
                // horizontally.
                pageSettings.PaperSize = new PaperSize("A4", 0x33b, 0x491);
                pageSettings.PaperSize.RawKind = 0x4d;
                new2.ReportViewer.SetPageSettings(pageSettings);
                new2.ReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                new2.AddParameter("ReportName", "Отчет по маркетинговым мероприятиям");
                string str2 = string.Format(" {0} - {1}", DateTime.Parse(parameter.Value2.ToString()).ToShortDateString(), DateTime.Parse(parameter2.Value2.ToString()).ToShortDateString());
                new2.AddParameter("ReportDate", str2);
                new2.ReportViewer.LocalReport.SetParameters(new2.ReportParameters);
                string pathDir = string.Empty;
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                DialogResult result = dialog.ShowDialog();
                // Cancelling the folder dialog ends the action with no files written.
                if (result == DialogResult.OK)
                {
                    pathDir = dialog.SelectedPath;
                }
                else
                {
                    return;
                }
                report = null;
                // The progress window is shown only for more than one file; with no rows nothing
                // is written and nothing is shown.
                if (source.Count > 1)
                {
                    report = new FormProgressReport();
                    report.progressBar.Maximum = source.Count;
                    report.TopMost = true;
                    report.Show();
                }
                string path = string.Empty;
                foreach (DataTable table in source)
                {
                    str = table.Rows[0]["LEGAL_NAME"].ToString();
                    if (report != null)
                    {
                        report.labelReportContractor.Text = str;
                    }
                    // Double quotes are not allowed in Windows file names, so they are replaced;
                    // other invalid characters pass through.
                    str = str.Replace("\"", "_");
                    // The same viewer is reused for each entity, so the previous data source must
                    // be removed before the next one is added.
                    new2.ReportViewer.LocalReport.DataSources.Clear();
                    new2.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("BonusesReportDataSet", table));
                    Warning[] warnings;
                    string[] strArray;
                    string str4;
                    string str5;
                    string str6;
                    byte[] buffer = new2.ReportViewer.LocalReport.Render("PDF", null, out str5, out str6, out str4, out strArray, out warnings);
                    // FileMode.Create overwrites a file with the same name; entities whose names
                    // differ only in a quote versus an underscore write to the same file.
                    path = string.Format(@"{0}\Отчет_по_ММ_{1}.pdf", pathDir, str);
                    using (FileStream stream = new FileStream(path, FileMode.Create))
                    {
                        stream.Write(buffer, 0, buffer.Length);
                    }
                    if (report != null)
                    {
                        report.progressBar.Value++;
                    }
                }
                if (report != null)
                {
                    // Set before Close, which suggests the progress form refuses to close
                    // otherwise.
                    report.letClose = true;
                    report.Close();
                }
                // Offering to open the file only makes sense for one file; path then holds that
                // file.
                if (source.Count == 1)
                {
                    DialogResult result2 = MessageBox.Show(string.Format("Открыть файл {0}", path), "Открытие файла отчета", MessageBoxButtons.YesNo);
                    if (result2 == DialogResult.Yes)
                    {
                        Process.Start(path);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                if (report != null)
                {
                    report.letClose = true;
                    report.Close();
                }
                // The original exception is logged, then rethrown with only its message kept.
                throw new Exception(string.Format("Ошибка загрузки отчета по ММ.\n{0}", exception.Message));
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
