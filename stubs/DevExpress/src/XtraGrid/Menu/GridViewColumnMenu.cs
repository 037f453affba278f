// Stand-in for DevExpress.XtraGrid.Menu.GridViewColumnMenu: the popup menu of a grid view's
// column header, which knows its column.
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewColumnMenu : GridViewMenu
    {
        public GridViewColumnMenu(GridView view, GridColumn column) : base(view) { Column = column; }

        public GridColumn Column { get; private set; }
    }
}
