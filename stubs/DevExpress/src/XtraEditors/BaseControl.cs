// Stand-in for DevExpress.XtraEditors.BaseControl: the base of the editors, a WinForms control.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class BaseControl : Control, ISupportInitialize
    {
        public bool ShowToolTips { get; set; } = true;

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}
