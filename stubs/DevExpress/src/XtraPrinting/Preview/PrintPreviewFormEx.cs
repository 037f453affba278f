// Stand-in for DevExpress.XtraPrinting.Preview.PrintPreviewFormEx: the window that previews a report's pages.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintPreviewFormEx : XtraForm
    {
        /// <summary>
        /// This stub previews through a WinForms PrintPreviewControl, not a DevExpress document
        /// viewer.
        /// </summary>
        private readonly PrintPreviewControl preview = new PrintPreviewControl { Dock = DockStyle.Fill, UseAntiAlias = true };

        public PrintPreviewFormEx()
        {
            Width = 900;
            Height = 700;
            Controls.Add(preview);
        }

        public PrintBarManager PrintBarManager { get; } = new PrintBarManager();

        internal System.Drawing.Printing.PrintDocument Document { get { return preview.Document; } set { preview.Document = value; } }
    }
}
