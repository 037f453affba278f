// Stand-in for DevExpress.XtraEditors.SpinEdit: a number editor; Up and Down change the value by the
// increment within MinValue..MaxValue (no limit when both are 0).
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
            set { EditValue = Limit(value); }
        }

        private decimal Limit(decimal v)
        {
            if (Properties.MinValue == 0 && Properties.MaxValue == 0) return v;
            return Math.Max(Properties.MinValue, Math.Min(Properties.MaxValue, v));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)) return;
            Value = Value + (e.KeyCode == Keys.Up ? Properties.Increment : -Properties.Increment);
            e.Handled = true;
        }
    }
}
