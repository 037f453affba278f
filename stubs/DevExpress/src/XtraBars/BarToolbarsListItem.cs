// Stand-in for DevExpress.XtraBars.BarToolbarsListItem: a menu of the bars that can be shown or hidden.
namespace DevExpress.XtraBars
{
    public class BarToolbarsListItem : BarSubItem
    {
    }
}
