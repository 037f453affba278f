// Stand-in for DevExpress.XtraEditors.XtraScrollableControl: a panel that scrolls its content.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowTouchScroll { get; set; }
        /// <summary>
        /// Only stored; in DevExpress it makes wheeling raise Scroll.
        /// </summary>
        public bool FireScrollEventOnMouseWheel { get; set; }
    }
}
