// Stand-in for DevExpress.XtraReports.UserDesigner.XRDesignForm: the report designer window. The stand-in
// designer lists the report's controls and lets their properties be edited in a property grid.
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner
{
    public class XRDesignForm : XtraForm
    {
        private readonly ListBox controls = new ListBox { Dock = DockStyle.Left, Width = 220, DisplayMember = "Name" };
        private readonly PropertyGrid properties = new PropertyGrid { Dock = DockStyle.Fill };

        public XRDesignForm()
        {
            Width = 800;
            Height = 600;
            Controls.Add(properties);
            Controls.Add(controls);
            controls.SelectedIndexChanged += (s, e) => properties.SelectedObject = controls.SelectedItem;
        }

        /// <summary>Shows the report's controls for editing.</summary>
        internal void Open(XtraReport report)
        {
            controls.Items.Clear();
            controls.Items.Add(report);
            foreach (XRControl c in report.AllControls<XRControl>()) controls.Items.Add(c);
        }
    }
}
