// Stand-in for DevExpress.XtraGrid.Columns.GridColumnSummaryItemCollection: the footer summaries of a column.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSummaryItemCollection : Collection<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) Add(i); }
    }
}
