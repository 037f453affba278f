// Stand-in for DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem: a status text of the preview
// (its Type names what it shows).
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintPreviewStaticItem : BarStaticItem
    {
        public string Type { get; set; } = "";
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
    }
}
