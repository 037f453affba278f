// Stand-in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo: a painted cell of a grid view (its
// callers read nothing from it).
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridCellInfo
    {
    }
}
