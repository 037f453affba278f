// Stand-in for DevExpress.Utils.Menu.IDXMenuManager: what shows a control's popup menus (a bar manager).
namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}
