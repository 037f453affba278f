// Stand-in for DevExpress.Utils.Menu.DXPopupMenu: a popup menu, shown as a WinForms ContextMenuStrip.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }

        /// <summary>Shows the menu at the point of the control.</summary>
        public void Show(Control control, Point point)
        {
            var strip = new ContextMenuStrip();
            foreach (DXMenuItem i in Items)
                strip.Items.Add(i.CreateToolStripItem());
            strip.Closed += (s, e) => control.BeginInvoke(new System.Action(strip.Dispose));
            strip.Show(control, point);
        }
    }
}
