// Stand-in for DevExpress.XtraEditors.DateEdit: a date editor; its drop-down is a WinForms MonthCalendar.
// EditValue is a DateTime, or null when empty.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class DateEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

        protected override string FormatValue(object value) { return value is DateTime ? Properties.GetDisplayText(value) : ""; }

        protected override object ParseText(string text)
        {
            DateTime d;
            return DateTime.TryParse(text, out d) ? (object)d : null;
        }

        protected override Control CreatePopupContent()
        {
            // This calendar has no Today or Clear button, unlike the DevExpress drop-down, so the
            // value cannot be emptied from here.
            var calendar = new MonthCalendar { MaxSelectionCount = 1 };
            if (EditValue is DateTime && (DateTime)EditValue >= calendar.MinDate && (DateTime)EditValue <= calendar.MaxDate) calendar.SetDate((DateTime)EditValue);
            calendar.DateSelected += (s, e) => ClosePopup();
            calendar.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ClosePopup(); };
            calendar.Size = calendar.PreferredSize;
            return calendar;
        }

        protected override void OnPopupClosed(Control content, bool accept)
        {
            if (!accept) return;
            DateTime day = ((MonthCalendar)content).SelectionStart.Date;
            DateTime time = EditValue is DateTime ? ((DateTime)EditValue).TimeOfDay == TimeSpan.Zero ? day : day + ((DateTime)EditValue).TimeOfDay : day;
            EditValue = time;
        }
    }
}
