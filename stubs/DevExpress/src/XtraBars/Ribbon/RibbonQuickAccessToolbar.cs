// Stand-in for DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbar: the ribbon's quick access toolbar.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
    }
}
