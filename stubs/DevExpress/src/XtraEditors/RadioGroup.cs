// Stand-in for DevExpress.XtraEditors.RadioGroup: a set of WinForms radio buttons, one an item;
// EditValue is the checked item's value.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { WrapContents = true };
        private bool showing;

        public RadioGroup() { SetInner(panel); }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            panel.Controls.Clear();
            foreach (RadioGroupItem item in Properties.Items)
            {
                var rb = new RadioButton { Text = item.Description, Tag = item, AutoSize = true, Enabled = !Properties.ReadOnly };
                rb.CheckedChanged += (s, e) => { var b = (RadioButton)s; if (b.Checked && !showing) SetValueFromInner(((RadioGroupItem)b.Tag).Value); };
                panel.Controls.Add(rb);
            }
            UpdateInnerFromValue();
        }

        protected override void UpdateInnerFromValue()
        {
            showing = true;
            try { foreach (RadioButton rb in panel.Controls) rb.Checked = ListAccess.ValuesEqual(((RadioGroupItem)rb.Tag).Value, EditValue); }
            finally { showing = false; }
        }
    }
}
