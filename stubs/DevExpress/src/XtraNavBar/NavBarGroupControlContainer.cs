// Stand-in for DevExpress.XtraNavBar.NavBarGroupControlContainer: the panel of controls that a nav bar
// group shows under its header.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
    public class NavBarGroupControlContainer : Panel
    {
        public NavBarGroupControlContainer() { Appearance.Changed += (s, e) => Appearance.ApplyTo(this); }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
