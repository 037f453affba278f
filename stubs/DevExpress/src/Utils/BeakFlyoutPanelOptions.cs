// Stand-in for DevExpress.Utils.BeakFlyoutPanelOptions: options of a flyout panel that points at a screen point.
using System.Drawing;

namespace DevExpress.Utils
{
    public class BeakFlyoutPanelOptions : FlyoutPanelOptions
    {
        public BeakFlyoutPanelOptions(Point anchorPoint) { AnchorPoint = anchorPoint; }

        internal Point AnchorPoint { get; set; }
    }
}
