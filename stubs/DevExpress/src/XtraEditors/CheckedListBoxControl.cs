// Stand-in for DevExpress.XtraEditors.CheckedListBoxControl: a list box with a check box at each item
// (a WinForms CheckedListBox).
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControl : BaseListBoxControl
    {
        public CheckedListBoxControl() : base(new CheckedListBox { CheckOnClick = true }) { }
    }
}
