// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.BandedGridOptionsView: the view options of a banded view.
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridOptionsView : DevExpress.XtraGrid.Views.Grid.GridOptionsView
    {
        public bool ShowBands { get; set; } = true;
    }
}
