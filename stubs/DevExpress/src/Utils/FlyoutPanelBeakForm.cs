// Stand-in for DevExpress.Utils.FlyoutPanelBeakForm: a flyout panel window placed so that it points at an
// anchor point (centred above it).
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class FlyoutPanelBeakForm : FlyoutPanelToolForm
    {
        public FlyoutPanelBeakForm(Control owner, FlyoutPanel content, BeakFlyoutPanelOptions beakOptions) : base(owner, content, beakOptions)
        {
            Point anchor = beakOptions == null ? Point.Empty : beakOptions.AnchorPoint;
            Location = new Point(anchor.X - content.Width / 2, anchor.Y - content.Height);
        }
    }
}
