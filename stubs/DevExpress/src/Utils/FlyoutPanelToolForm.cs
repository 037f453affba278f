// Stand-in for DevExpress.Utils.FlyoutPanelToolForm: the borderless window that shows a flyout panel,
// owned by the panel's form and kept on screen.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class FlyoutPanelToolForm : Form
    {
        public FlyoutPanelToolForm(Control owner, FlyoutPanel content, FlyoutPanelOptions options)
        {
            Owner = owner as Form ?? (owner == null ? null : owner.FindForm());
            Content = content;
            Options = options;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = content.Size;
        }

        public FlyoutPanel Content { get; private set; }
        public FlyoutPanelOptions Options { get; private set; }

        /// <summary>Moves the window back inside the screen it is on.</summary>
        protected virtual void CheckToolWindowLocation()
        {
            Rectangle area = Screen.FromPoint(Location).WorkingArea;
            int x = System.Math.Max(area.Left, System.Math.Min(Left, area.Right - Width));
            int y = System.Math.Max(area.Top, System.Math.Min(Top, area.Bottom - Height));
            Location = new Point(x, y);
        }

        protected override void OnShown(System.EventArgs e) { base.OnShown(e); CheckToolWindowLocation(); }

        protected override void OnDeactivate(System.EventArgs e)
        {
            base.OnDeactivate(e);
            if (Options != null && Options.CloseOnOuterClick && Visible) Content.HideBeakForm();
        }
    }
}
