// Stand-in for DevExpress.XtraEditors.TextBoxMaskBox: the WinForms text box inside a TextEdit; it
// filters the keys that the editor's mask does not allow.
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors
{
    public class TextBoxMaskBox : TextBox
    {
        internal MaskProperties Mask { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || Mask == null || char.IsControl(e.KeyChar)) return;
            string next = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);
            if (!Mask.Allows(next, CultureInfo.CurrentCulture)) e.Handled = true;
        }
    }
}
