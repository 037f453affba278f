// Stand-in for DevExpress.XtraReports.UI.ReportPrintTool: prints a report or shows its preview.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Preview;

namespace DevExpress.XtraReports.UI
{
    public class ReportPrintTool : IDisposable
    {
        private PrintPreviewFormEx previewForm;

        public ReportPrintTool(XtraReport report) { Report = report; }

        public XtraReport Report { get; private set; }
        public bool AutoShowParametersPanel { get; set; } = true;
        public PrintingSystemBase PrintingSystem { get { return Report.PrintingSystem; } }
        public PrinterSettings PrinterSettings { get; } = new PrinterSettings();

        public PrintPreviewFormEx PreviewForm
        {
            get
            {
                if (previewForm == null || previewForm.IsDisposed) previewForm = new PrintPreviewFormEx { Text = Report.DisplayName };
                return previewForm;
            }
        }

        /// <summary>
        /// Renders only when the document has no pages, so a report changed after its first render
        /// prints and previews its old pages until CreateDocument runs again.
        /// </summary>
        private void Prepare() { if (PrintingSystem.Document.PageCount == 0) Report.CreateDocument(); }

        public void Print() { Prepare(); PrintingSystem.Print(PrinterSettings, Report.Landscape); }

        /// <summary>Asks for the printer and prints; false when the user cancels.</summary>
        public bool? PrintDialog()
        {
            using (var dialog = new PrintDialog { PrinterSettings = PrinterSettings, UseEXDialog = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return false;
                Print();
                return true;
            }
        }

        public void ShowPreviewDialog()
        {
            Prepare();
            PreviewForm.Document = PrintingSystem.CreatePrintDocument(Report.Landscape);
            PreviewForm.ShowDialog();
        }

        public void Dispose() { if (previewForm != null) previewForm.Dispose(); }
    }
}
