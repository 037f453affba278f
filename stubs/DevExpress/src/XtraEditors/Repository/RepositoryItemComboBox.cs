// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemComboBox: the settings of a ComboBoxEdit: its items.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public int DropDownRows { get; set; } = 7;

        public event EventHandler SelectedIndexChanged;

        internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); }

        public override BaseEdit CreateEditor() { return new ComboBoxEdit(); }
    }
}
