// Stand-in for the DevExpress enum DevExpress.XtraNavBar.NavBarDragDrop: dragging in a nav bar.
namespace DevExpress.XtraNavBar
{
    public enum NavBarDragDrop { Default, None }
}
