// Stand-in for the DevExpress enum DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle: scrolling in a nav bar.
namespace DevExpress.XtraNavBar
{
    public enum SkinExplorerBarViewScrollStyle { Default, ScrollBar }
}
