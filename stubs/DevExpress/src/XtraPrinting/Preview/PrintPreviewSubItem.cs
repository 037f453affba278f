// Stand-in for DevExpress.XtraPrinting.Preview.PrintPreviewSubItem: a preview menu of commands.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintPreviewSubItem : BarSubItem
    {
        public PrintingSystemCommand Command { get; set; }
    }
}
