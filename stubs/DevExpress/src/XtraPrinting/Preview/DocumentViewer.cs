// Stand-in for DevExpress.XtraPrinting.Preview.DocumentViewer: shows the pages of its document source (a
// report) in a WinForms PrintPreviewControl and carries out the preview commands (zoom, pages, print,
// export).
using System;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraPrinting.Preview
{
    public class DocumentViewer : UserControl
    {
        private readonly PrintPreviewControl preview = new PrintPreviewControl { Dock = DockStyle.Fill, UseAntiAlias = true };
        private object documentSource;

        public DocumentViewer() { Controls.Add(preview); }

        public bool IsMetric { get; set; }
        public string Status { get; set; } = "";

        private XtraReport Report { get { return documentSource as XtraReport; } }

        /// <summary>The report whose pages the viewer shows.</summary>
        public object DocumentSource
        {
            get { return documentSource; }
            set
            {
                if (Report != null) Report.PrintingSystem.DocumentCreated -= PrintingSystem_DocumentCreated;
                documentSource = value;
                if (Report == null) { preview.Document = null; return; }
                Report.PrintingSystem.DocumentCreated += PrintingSystem_DocumentCreated;
                preview.Document = Report.PrintingSystem.CreatePrintDocument(Report.Landscape);
                if (Report.PrintingSystem.Document.PageCount > 0) OnDocumentChanged();
            }
        }

        /// <summary>Raised when the shown document has been rendered.</summary>
        internal event EventHandler DocumentChanged;

        private void PrintingSystem_DocumentCreated(object sender, EventArgs e) { OnDocumentChanged(); }

        private void OnDocumentChanged()
        {
            preview.InvalidatePreview();
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        internal bool IsCommandVisible(PrintingSystemCommand command)
        {
            return Report != null && Report.PrintingSystem.GetCommandVisibility(command) != CommandVisibility.None;
        }

        public void ExecCommand(PrintingSystemCommand command) { ExecCommand(command, null); }

        public void ExecCommand(PrintingSystemCommand command, object[] args)
        {
            XtraReport report = Report;
            int pages = report == null ? 0 : report.PrintingSystem.Document.PageCount;
            // Commands without a case here, such as Find, PageSetup, Watermark or Parameters, do
            // nothing in this stub, while DevExpress opens the matching tool or dialog.
            switch (command)
            {
                case PrintingSystemCommand.ZoomIn: preview.Zoom *= 1.25; break;
                case PrintingSystemCommand.ZoomOut: preview.Zoom /= 1.25; break;
                case PrintingSystemCommand.ShowFirstPage: preview.StartPage = 0; break;
                case PrintingSystemCommand.ShowPrevPage: preview.StartPage = Math.Max(0, preview.StartPage - 1); break;
                case PrintingSystemCommand.ShowNextPage: preview.StartPage = Math.Min(Math.Max(0, pages - 1), preview.StartPage + 1); break;
                case PrintingSystemCommand.ShowLastPage: preview.StartPage = Math.Max(0, pages - 1); break;
                case PrintingSystemCommand.MultiplePages: preview.Columns = preview.Columns == 1 ? 2 : 1; break;
                case PrintingSystemCommand.ClosePreview: { Form f = FindForm(); if (f != null) f.Close(); break; }
                case PrintingSystemCommand.Print: if (report != null) new ReportPrintTool(report).PrintDialog(); break;
                case PrintingSystemCommand.PrintDirect: if (report != null) report.Print(); break;
                // The Send commands only save a file here; in DevExpress they export the document
                // and attach it to a new e-mail message.
                case PrintingSystemCommand.ExportPdf: case PrintingSystemCommand.SendPdf: Export(report, "PDF|*.pdf", p => report.ExportToPdf(p)); break;
                case PrintingSystemCommand.ExportHtm: case PrintingSystemCommand.ExportMht: case PrintingSystemCommand.SendMht: Export(report, "HTML|*.html", p => report.ExportToHtml(p)); break;
                case PrintingSystemCommand.ExportXls: case PrintingSystemCommand.SendXls: Export(report, "Excel|*.xls", p => report.ExportToXls(p)); break;
                case PrintingSystemCommand.ExportXlsx: case PrintingSystemCommand.SendXlsx: Export(report, "Excel|*.xlsx", p => report.ExportToXlsx(p)); break;
                case PrintingSystemCommand.ExportCsv: case PrintingSystemCommand.SendCsv: Export(report, "CSV|*.csv", p => report.ExportToCsv(p)); break;
                // Text export goes through ExportToCsv, so it writes the same quoted,
                // semicolon-separated lines as CSV, not plain page text.
                case PrintingSystemCommand.ExportTxt: case PrintingSystemCommand.SendTxt: Export(report, "Text|*.txt", p => report.ExportToCsv(p)); break;
                case PrintingSystemCommand.ExportRtf: case PrintingSystemCommand.ExportDocx: case PrintingSystemCommand.SendRtf: case PrintingSystemCommand.SendDocx:
                    // RTF and DOCX both call ExportToDocx, which in this stub writes HTML, under a
                    // .doc file filter.
                    Export(report, "Word|*.doc", p => report.ExportToDocx(p)); break;
                case PrintingSystemCommand.ExportGraphic: case PrintingSystemCommand.SendGraphic:
                    Export(report, "PNG|*.png", p => { using (var fs = System.IO.File.Create(p)) report.ExportToImage(fs, System.Drawing.Imaging.ImageFormat.Png); }); break;
            }
        }

        private void Export(XtraReport report, string filter, Action<string> write)
        {
            if (report == null) return;
            using (var dialog = new SaveFileDialog { Filter = filter, FileName = report.DisplayName })
                if (dialog.ShowDialog(this) == DialogResult.OK) write(dialog.FileName);
        }
    }
}
