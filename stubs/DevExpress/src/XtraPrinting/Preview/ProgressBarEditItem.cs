// Stand-in for DevExpress.XtraPrinting.Preview.ProgressBarEditItem: an editor in a preview bar showing the progress of page building.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class ProgressBarEditItem : BarEditItem
    {
    }
}
