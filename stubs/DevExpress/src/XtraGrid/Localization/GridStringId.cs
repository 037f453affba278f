// Stand-in for the DevExpress enum DevExpress.XtraGrid.Localization.GridStringId: the ids of the grid's
// built-in menu texts (menu items carry them in Tag).
namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnGroupBox, MenuColumnAutoFilterRow,
        MenuColumnSummarySum, MenuColumnSummaryMin, MenuColumnSummaryMax, MenuColumnSummaryCount, MenuColumnSummaryAverage
    }
}
