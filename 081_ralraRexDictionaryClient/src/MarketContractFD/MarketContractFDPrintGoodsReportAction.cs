/*
 * Exports the goods of marketing events to one Excel file. Execute reads the name, producer, store
 * and legal-name values from the grid's first filter, fetches the goods table and renders it
 * through ReportGoodsMarketingFD.rdlc to Excel bytes. Only then does it ask for a folder and write
 * the bytes under a fixed file name. The wait cursor is shown while working, switched to an arrow
 * for the dialog and reset in the finally block on every exit path.
 */
namespace ralraRex.Dictionary.Client.MarketContractFD
{
    using ralraRex.CommonEx.Reporting;
    using ralraRex.MetaData.Core;
    using Microsoft.Reporting.WinForms;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public class MarketContractFDPrintGoodsReportAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new BonusesReportDataSet();
            new List<DataTable>();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Utils.GetInt(row["ID_MARKETING_EVENT"]);
                // Unlike the bonuses report no date range is read; the store value must be a Guid
                // string for the constructor below.
                MetaParameter nameParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@NAME"));
                MetaParameter producerParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@PRODUCER"));
                MetaParameter storeParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@GUID_STORE"));
                MetaParameter legalNameParameter = gridController.MetaGrid.MetaFilterList.First<MetaFilter>().ParamList.Find(y => (y.Name == "@LEGAL_NAME"));
                DataTable garroNexGoodsMarketingEvent = GARRONEX_MARKETING_BL.GetGarroNexGoodsMarketingEvent(null, nameParameter.Value2.ToString(), producerParameter.Value2.ToString(), new Guid(storeParameter.Value2.ToString()), legalNameParameter.Value2.ToString(), true);
                ReportFormNew reportForm = new ReportFormNew();
                reportForm.ReportViewer.LocalReport.ReportPath = Directory.GetCurrentDirectory() + @"\ReportGoodsMarketingFD.rdlc";
                PageSettings pageSettings = new PageSettings();
                pageSettings.Landscape = true;
                pageSettings.PaperSize = new PaperSize("A4", 0x33b, 0x491);
                pageSettings.PaperSize.RawKind = (int)PaperKind.A4Rotated;
                reportForm.ReportViewer.SetPageSettings(pageSettings);
                reportForm.ReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                reportForm.ReportViewer.LocalReport.DataSources.Clear();
                // The table is registered under the name GoodsReportDataSet, replacing any earlier
                // data source.
                reportForm.ReportViewer.LocalReport.DataSources.Add(new ReportDataSource("GoodsReportDataSet", garroNexGoodsMarketingEvent));
                Warning[] warnings;
                string[] streamIds;
                string fileNameExtension;
                string mimeType;
                string encoding;
                // Rendering happens before the folder dialog, so cancelling the dialog discards a
                // report that has already been built.
                byte[] buffer = reportForm.ReportViewer.LocalReport.Render("Excel", null, out mimeType, out encoding, out fileNameExtension, out streamIds, out warnings);
                string pathDir = string.Empty;
                // The arrow cursor is restored so the user can work with the folder dialog.
                Cursor.Current = Cursors.Arrow;
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    pathDir = dialog.SelectedPath;
                }
                else
                {
                    // This return is inside the try, so the finally block still resets the cursor.
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                // The file name is fixed and FileMode.Create is used, so exporting again into the
                // same folder replaces the previous file.
                string path = string.Format(@"{0}\Отчет_по_товарам_ММ.xls", pathDir);
                using (FileStream stream = new FileStream(path, FileMode.Create))
                {
                    stream.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                // The original exception is logged; the new one carries only its message.
                throw new Exception(string.Format("Ошибка загрузки отчета по товарам ММ.\n{0}", exception.Message));
            }
            finally
            {
                Cursor.Current = Cursors.Arrow;
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled whenever a row is selected.
            return (row != null);
        }
    }
}
