// Stand-in for DevExpress.XtraEditors.CheckEdit: a check box (WinForms CheckBox) whose EditValue is the
// repository item's ValueChecked or ValueUnchecked.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box = new CheckBox { AutoSize = false };
        private bool showing;

        public CheckEdit()
        {
            box.CheckStateChanged += Box_CheckStateChanged;
            SetInner(box);
            EditValue = false;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            box.Text = Properties.Caption;
            box.AutoCheck = !Properties.ReadOnly;
        }

        private void Box_CheckStateChanged(object sender, EventArgs e)
        {
            if (showing) return;
            SetValueFromInner(Properties.ValueFor(box.Checked));
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void UpdateInnerFromValue()
        {
            if (SettingValue) return;
            showing = true;
            try
            {
                bool was = box.Checked;
                box.Checked = Properties.IsChecked(EditValue);
                if (was != box.Checked) CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
            finally { showing = false; }
        }

        public bool Checked
        {
            get { return box.Checked; }
            set { EditValue = Properties.ValueFor(value); }
        }

        /// <summary>The caption beside the box.</summary>
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        public event EventHandler CheckedChanged;
    }
}
