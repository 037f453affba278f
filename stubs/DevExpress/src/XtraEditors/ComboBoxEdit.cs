// Stand-in for DevExpress.XtraEditors.ComboBoxEdit: a text editor with a combo button; its callers add no
// items, so its drop-down holds none and EditValue is the typed text.
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
    }
}
