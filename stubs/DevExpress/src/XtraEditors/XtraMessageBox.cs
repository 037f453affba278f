// Stand-in for DevExpress.XtraEditors.XtraMessageBox: shows the standard WinForms message box.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}
