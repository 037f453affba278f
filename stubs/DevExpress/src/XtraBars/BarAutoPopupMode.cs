// Stand-in for the DevExpress enum DevExpress.XtraBars.BarAutoPopupMode: how bar menus open.
namespace DevExpress.XtraBars
{
    public enum BarAutoPopupMode { Default, Menu }
}
