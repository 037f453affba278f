// Stand-in for the DevExpress enum DevExpress.XtraGrid.ColumnSortMode: what a column sorts by.
namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}
