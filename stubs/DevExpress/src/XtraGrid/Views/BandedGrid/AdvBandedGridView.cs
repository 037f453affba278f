// Stand-in for DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView: a banded view whose columns can
// take several rows in a band (the stand-in shows them in order).
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl grid) : base(grid) { }
    }
}
