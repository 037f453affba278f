// Stand-in for DevExpress.XtraEditors.TrackBarControl: a WinForms TrackBar; EditValue and Value are the bar's value.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TrackBarControl : BaseEdit
    {
        private readonly TrackBar bar = new TrackBar { AutoSize = false };
        private bool showing;

        public TrackBarControl()
        {
            bar.ValueChanged += (s, e) => { if (!showing) SetValueFromInner(bar.Value); };
            SetInner(bar);
            Height = 45;
            EditValue = 0;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTrackBar(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.TickFrequency = Math.Max(1, Properties.TickFrequency);
            // Read-only disables the bar here, greying it and keeping focus off it, unlike
            // DevExpress, where a read-only editor stays enabled and only refuses changes.
            bar.Enabled = !Properties.ReadOnly;
            UpdateInnerFromValue();
        }

        protected override void UpdateInnerFromValue()
        {
            showing = true;
            try
            {
                int v = EditValue == null || EditValue is DBNull ? bar.Minimum : Convert.ToInt32(EditValue);
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, v));
            }
            finally { showing = false; }
        }

        public int Value { get { return bar.Value; } set { EditValue = value; } }
    }
}
