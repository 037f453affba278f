// Stand-in for DevExpress.XtraNavBar.NavPaneOptions: options of the navigation pane view.
namespace DevExpress.XtraNavBar
{
    public class NavPaneOptions
    {
        public int ExpandedWidth { get; set; }
        public bool ShowExpandButton { get; set; } = true;
        public bool ShowHeaderText { get; set; } = true;
        public bool ShowOverflowButton { get; set; } = true;
        public bool ShowOverflowPanel { get; set; } = true;
        public bool ShowSplitter { get; set; } = true;
    }
}
