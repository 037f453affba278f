// Stand-in for the DevExpress enum DevExpress.XtraGrid.Columns.FixedStyle: whether a column is pinned.
namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left }
}
