// Stand-in for DevExpress.XtraPrinting.Preview.ZoomBarEditItem: an editor in a preview bar showing the zoom factor of the preview.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class ZoomBarEditItem : BarEditItem
    {
    }
}
