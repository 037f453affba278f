// Stand-in for DevExpress.XtraEditors.ProgressBarControl: a WinForms ProgressBar; EditValue and Position
// are the bar's value.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar bar = new ProgressBar();

        public ProgressBarControl() { SetInner(bar); EditValue = 0; }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

        protected override void UpdateInnerFromValue()
        {
            int v = EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, v));
        }
    }
}
