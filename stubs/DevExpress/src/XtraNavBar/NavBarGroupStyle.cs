// Stand-in for the DevExpress enum DevExpress.XtraNavBar.NavBarGroupStyle: what a nav bar group shows.
namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, ControlContainer }
}
