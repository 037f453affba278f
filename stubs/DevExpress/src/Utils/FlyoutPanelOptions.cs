// Stand-in for DevExpress.Utils.FlyoutPanelOptions: where and how a flyout panel pops up.
using DevExpress.Utils.Win;

namespace DevExpress.Utils
{
    public class FlyoutPanelOptions
    {
        public PopupToolWindowAnchor AnchorType { get; set; }
        public PopupToolWindowAnimation AnimationType { get; set; }
        public bool CloseOnOuterClick { get; set; } = true;
    }
}
