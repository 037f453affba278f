// Stand-in for DevExpress.XtraGrid.Menu.GridViewMenu: the popup menu of a grid view.
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view) { }
    }
}
