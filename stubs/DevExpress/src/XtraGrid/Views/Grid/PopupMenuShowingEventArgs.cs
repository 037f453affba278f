// Stand-in for DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs: the grid is about to show a
// popup menu; a handler may fill it, replace it or forbid it.
using System;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo)
        {
            MenuType = menuType; Menu = menu; HitInfo = hitInfo; Allow = true;
        }

        public GridMenuType MenuType { get; private set; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; private set; }
        public bool Allow { get; set; }
    }
}
