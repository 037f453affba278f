// Stand-in for DevExpress.XtraEditors.MemoEdit: a multi-line text editor (a multi-line WinForms TextBox).
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            MaskBox.Multiline = true;
            Height = 96;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (MaskBox == null) return;
            MaskBox.ScrollBars = Properties.ScrollBars;
            MaskBox.AcceptsReturn = Properties.AcceptsReturn;
        }
    }
}
