// Stand-in for DevExpress.XtraPrinting.PrintingSystemBase: holds a rendered document and prints it
// through a WinForms PrintDocument, raising StartPrint and EndPrint.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;

namespace DevExpress.XtraPrinting
{
    public class PrintingSystemBase : Component, ISupportInitialize
    {
        private readonly Dictionary<PrintingSystemCommand, CommandVisibility> visibility = new Dictionary<PrintingSystemCommand, CommandVisibility>();

        public Document Document { get; } = new Document();
        public bool ShowPrintStatusDialog { get; set; } = true;

        public event PrintDocumentEventHandler StartPrint;

        /// <summary>Raised when the document has been rendered again.</summary>
        internal event EventHandler DocumentCreated;

        internal void OnDocumentCreated() { DocumentCreated?.Invoke(this, EventArgs.Empty); }
        public event EventHandler EndPrint;

        public void BeginInit() { }
        public void EndInit() { }

        public void SetCommandVisibility(PrintingSystemCommand command, CommandVisibility value) { visibility[command] = value; }

        internal CommandVisibility GetCommandVisibility(PrintingSystemCommand command)
        {
            CommandVisibility v;
            return visibility.TryGetValue(command, out v) ? v : CommandVisibility.All;
        }

        /// <summary>A print document that prints the document's pages.</summary>
        internal PrintDocument CreatePrintDocument(bool landscape)
        {
            var doc = new PrintDocument();
            doc.DefaultPageSettings.Landscape = landscape;
            int page = 0;
            doc.BeginPrint += (s, e) => page = 0;
            doc.PrintPage += (s, e) =>
            {
                // Pages are the report's rendered bitmaps, drawn unscaled from the page's top-left
                // corner with no regard to printer margins; DevExpress does not print a report as
                // page bitmaps.
                if (page < Document.Pages.Count) e.Graphics.DrawImage(Document.Pages[page], e.PageBounds.Location);
                page++;
                e.HasMorePages = page < Document.Pages.Count;
            };
            return doc;
        }

        /// <summary>Prints the pages with the settings, letting StartPrint change the job first.</summary>
        internal void Print(PrinterSettings settings, bool landscape)
        {
            using (PrintDocument doc = CreatePrintDocument(landscape))
            {
                if (settings != null) doc.PrinterSettings = settings;
                if (!ShowPrintStatusDialog) doc.PrintController = new StandardPrintController();
                StartPrint?.Invoke(this, new PrintDocumentEventArgs(doc));
                doc.Print();
                EndPrint?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
