// Stand-in for DevExpress.Utils.FlyoutPanelState: whether a flyout panel is shown.
namespace DevExpress.Utils
{
    public class FlyoutPanelState
    {
        public bool IsActive { get; internal set; }
    }
}
