// Stand-in for DevExpress.XtraPrinting.Preview.ZoomTrackBarEditItem: an editor in a preview bar showing the zoom track bar of the preview status bar.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Preview
{
    public class ZoomTrackBarEditItem : BarEditItem
    {
        /// <summary>The smallest and largest zoom, in percent.</summary>
        public int[] Range { get; set; } = { 10, 500 };
    }
}
