// Stand-in for DevExpress.XtraGrid.GridColumnSummaryItem: a summary shown in a column's footer.
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat) { }
    }
}
