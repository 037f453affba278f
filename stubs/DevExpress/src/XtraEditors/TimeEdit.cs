// Stand-in for DevExpress.XtraEditors.TimeEdit: a time editor (a text box taking a time; Up and Down
// change the minutes). EditValue is a DateTime.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TimeEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTimeEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }

        public DateTime Time
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override string FormatValue(object value) { return value is DateTime ? Properties.GetDisplayText(value) : ""; }

        protected override object ParseText(string text)
        {
            DateTime d;
            if (!DateTime.TryParse(text, out d)) return EditValue;
            return EditValue is DateTime ? ((DateTime)EditValue).Date + d.TimeOfDay : d;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)) return;
            // Each key steps one minute here, unlike DevExpress, which steps the hour, minute or
            // second part under the caret.
            Time = Time.AddMinutes(e.KeyCode == Keys.Up ? 1 : -1);
            e.Handled = true;
        }
    }
}
