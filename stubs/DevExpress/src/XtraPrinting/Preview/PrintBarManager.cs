// Stand-in for DevExpress.XtraPrinting.Preview.PrintBarManager: the bar manager of a print preview.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintBarManager : BarManager
    {
        public bool LargeIcons { get; set; }
    }
}
