// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewRects: sizes of the parts of a grid view.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewRects
    {
        public int IndicatorWidth { get; internal set; }
    }
}
