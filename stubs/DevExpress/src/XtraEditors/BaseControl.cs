// Stand-in for DevExpress.XtraEditors.BaseControl: the base of the editors, a WinForms control.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class BaseControl : Control, ISupportInitialize
    {
        private ToolTip toolTip;
        private string toolTipText;

        /// <summary>The hint the control shows under the mouse.</summary>
        public string ToolTip
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value;
                if (toolTip == null) toolTip = new ToolTip();
                SetToolTip(this, value);
            }
        }

        private void SetToolTip(Control c, string text)
        {
            toolTip.SetToolTip(c, text);
            foreach (Control child in c.Controls) SetToolTip(child, text);
        }

        public ToolTipController ToolTipController { get; set; }
        public bool ShowToolTips { get; set; } = true;
        public SuperToolTip SuperTip { get; set; }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}
