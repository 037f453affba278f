// Stand-in for DevExpress.XtraGrid.Views.Grid.GridOptionsHint: which hints a grid view shows.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsHint
    {
        public bool ShowCellHints { get; set; } = true;
        public bool ShowColumnHeaderHints { get; set; } = true;
        public bool ShowFooterHints { get; set; } = true;
    }
}
