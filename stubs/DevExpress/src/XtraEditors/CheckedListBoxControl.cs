// Stand-in for DevExpress.XtraEditors.CheckedListBoxControl: a list box with a check box at each item
// (a WinForms CheckedListBox).
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControl : BaseListBoxControl
    {
        public CheckedListBoxControl() : base(new CheckedListBox { CheckOnClick = true }) { }

        private CheckedListBox Box { get { return (CheckedListBox)list; } }

        public CheckedListBox.ObjectCollection Items { get { return Box.Items; } }

        public bool GetItemChecked(int index) { return Box.GetItemChecked(index); }
        public void SetItemChecked(int index, bool value) { Box.SetItemChecked(index, value); }
        public CheckState GetItemCheckState(int index) { return Box.GetItemCheckState(index); }
        public void SetItemCheckState(int index, CheckState value) { Box.SetItemCheckState(index, value); }
        public CheckedListBox.CheckedItemCollection CheckedItems { get { return Box.CheckedItems; } }
        public CheckedListBox.CheckedIndexCollection CheckedIndices { get { return Box.CheckedIndices; } }

        public event ItemCheckEventHandler ItemCheck { add { Box.ItemCheck += value; } remove { Box.ItemCheck -= value; } }
    }
}
