// Stand-in for DevExpress.Utils.DefaultToolTipController: the form-wide tooltip controller that the
// designer gives per-control hint settings.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController(IContainer container) { container.Add(this); }

        public ToolTipController DefaultController { get; } = new ToolTipController();

        /// <summary>Whether the control's hint may hold HTML (the stand-in shows plain text).</summary>
        public void SetAllowHtmlText(Control control, DefaultBoolean value) { }
    }
}
