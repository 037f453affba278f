// Stand-in for the DevExpress enum DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode: when group footers show.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GroupFooterShowMode { Hidden, VisibleAlways }
}
