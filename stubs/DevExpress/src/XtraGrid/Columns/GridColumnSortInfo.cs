// Stand-in for DevExpress.XtraGrid.Columns.GridColumnSortInfo: a column with a sort order, for a view's SortInfo.
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }

        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }
}
