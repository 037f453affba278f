// Stand-in for the DevExpress enum DevExpress.Data.ColumnSortOrder: a column's sort order.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
