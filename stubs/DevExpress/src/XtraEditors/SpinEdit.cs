// Stand-in for DevExpress.XtraEditors.SpinEdit: a number editor; Up and Down change the value by 1.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }

        public decimal Value
        {
            get { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue); }
            set { EditValue = value; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)) return;
            // The step is always 1, with no range check, whereas DevExpress uses Increment,
            // MinValue and MaxValue.
            Value = Value + (e.KeyCode == Keys.Up ? 1 : -1);
            e.Handled = true;
        }
    }
}
