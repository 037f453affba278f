/*
 * Exports the marketing-event bonuses report as one PDF per legal entity. Execute reads the date
 * range, name, producer, store and legal-name values from the grid's first filter and fetches a
 * table of events grouped by legal name. It splits that table into per-entity tables by watching
 * for a change of LEGAL_NAME between consecutive rows. It then sets up one report viewer, asks the
 * user for a target folder and renders each split table into its own file, showing a progress form
 * when there is more than one entity. Errors are logged, the progress form is closed and a new
 * exception carrying the original message is thrown.
 */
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

    public class MarketContractFDPrintBonusesReportAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            BonusesReportDataSet bonusesReportDataSet = new BonusesReportDataSet();
            List<DataTable> source = new List<DataTable>();
            DataTable destination = null;
            // All six parameters come from the first entry of MetaFilterList, and each Value2 is
            // read through ToString, so the date values must parse with DateTime.Parse and the
            // store value must be a Guid string.
            MetaParameter dateFromParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@DATE_FROM"));
            MetaParameter dateToParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@DATE_TO"));
            MetaParameter nameParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@NAME"));
            MetaParameter producerParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@PRODUCER"));
            MetaParameter storeParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@GUID_STORE"));
            MetaParameter legalNameParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@LEGAL_NAME"));
            // The split below relies on rows for one legal name being adjacent in this table; a
            // name that reappears after a different one starts another table.
            DataTable garroNexMarketingEventGroupByLegalName = GARRONEX_MARKETING_BL.GetGarroNexMarketingEventGroupByLegalName(DateTime.Parse(dateFromParameter.Value2.ToString()), DateTime.Parse(dateToParameter.Value2.ToString()), nameParameter.Value2.ToString(), producerParameter.Value2.ToString(), new Guid(storeParameter.Value2.ToString()), legalNameParameter.Value2.ToString());
            // Starts as null, so the first row never matches it and always opens the first table.
            string legalName = null;
            FormProgressReport report = null;
            try
            {
                foreach (DataRow entityRow in garroNexMarketingEventGroupByLegalName.Rows)
                {
                    // A new table with the same column names and types is started whenever
                    // LEGAL_NAME differs from the previous row's; for example rows A, A, B give
                    // two tables, of two rows and one row.
                    if (legalName != entityRow["LEGAL_NAME"].ToString())
                    {
                        destination = new DataTable();
                        foreach (DataColumn column in garroNexMarketingEventGroupByLegalName.Columns)
                        {
                            DataColumn newColumn = new DataColumn(column.ColumnName, column.DataType);
                            destination.Columns.Add(newColumn);
                        }
                        source.Add(destination);
                    }
                    DataRow newRow = destination.NewRow();
                    // Copying ItemArray works because the destination columns mirror the source
                    // columns in the same order.
                    newRow.ItemArray = entityRow.ItemArray;
                    destination.Rows.Add(newRow);
                    legalName = entityRow["LEGAL_NAME"].ToString();
                }
                // The viewer, page settings and report parameters are set once and reused for
                // every entity; only the data source changes between renders.
                ReportFormNew reportForm = new ReportFormNew();
                reportForm.ReportViewer.LocalReport.ReportPath = Directory.GetCurrentDirectory() + @"\ReportMarketingFD.rdlc";
                PageSettings pageSettings = new PageSettings();
                pageSettings.Landscape = true;
                pageSettings.PaperSize = new PaperSize("A4", 0x33b, 0x491);
                pageSettings.PaperSize.RawKind = (int)PaperKind.A4Rotated;
                reportForm.ReportViewer.SetPageSettings(pageSettings);
                reportForm.ReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                reportForm.AddParameter("ReportName", "Отчет по маркетинговым мероприятиям");
                string reportDate = string.Format(" {0} - {1}", DateTime.Parse(dateFromParameter.Value2.ToString()).ToShortDateString(), DateTime.Parse(dateToParameter.Value2.ToString()).ToShortDateString());
                reportForm.AddParameter("ReportDate", reportDate);
                // Both parameters must be added through AddParameter before this call, which
                // passes the collected ReportParameters to the local report.
                reportForm.ReportViewer.LocalReport.SetParameters(reportForm.ReportParameters);
                string pathDir = string.Empty;
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                // Cancelling the folder dialog returns before any file is written or the progress
                // form is shown.
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    pathDir = dialog.SelectedPath;
                }
                else
                {
                    return;
                }
                report = null;
                // The progress form appears only for several entities; its maximum equals the
                // table count, so one increment per written file fills it.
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
                    // Each table holds at least one row, since a table is only created for a row
                    // that is then added to it; the file name comes from that first row.
                    legalName = table.Rows[0]["LEGAL_NAME"].ToString();
                    if (report != null)
                    {
                        report.labelReportContractor.Text = legalName;
                    }
                    // Double quotes cannot appear in Windows file names, so they become
                    // underscores before the name is used in the path.
                    legalName = legalName.Replace("\"", "_");
                    // Clearing first means each render sees only the current entity's table,
                    // registered under the name BonusesReportDataSet.
                    reportForm.ReportViewer.LocalReport.DataSources.Clear();
                    reportForm.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("BonusesReportDataSet", table));
                    Warning[] warnings;
                    string[] streamIds;
                    string fileNameExtension;
                    string mimeType;
                    string encoding;
                    // Render returns the complete PDF as a byte array; the out values are not used
                    // afterwards.
                    byte[] buffer = reportForm.ReportViewer.LocalReport.Render("PDF", null, out mimeType, out encoding, out fileNameExtension, out streamIds, out warnings);
                    // FileMode.Create replaces a file of the same name already in the folder.
                    path = string.Format(@"{0}\Отчет_по_ММ_{1}.pdf", pathDir, legalName);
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
                    report.letClose = true;
                    report.Close();
                }
                // With exactly one entity, path still holds that single file, and the user is
                // offered to open it with its associated application.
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
                // The original exception is logged first; the thrown exception carries only its
                // message, not the exception itself.
                throw new Exception(string.Format("Ошибка загрузки отчета по ММ.\n{0}", exception.Message));
            }
        }

        /// <summary>
        /// Enabled whenever a row is selected, although Execute reads its data from the filter
        /// parameters and not from the row.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null);
        }
    }
}
