// Stand-in for DevExpress.XtraGrid.GridSummaryItem: a summary (sum, count ...) of a column's values
// (the stand-in grid shows no footer).
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) { }
    }
}
