/*
 * Adapts DateTimePicker to the DataGridView editing protocol. The grid reads and writes the value
 * as short-date text, and every change in the picker marks the current cell dirty so the grid
 * commits the value when editing ends. CalendarCell names this type as its editor and loads the
 * starting date into it.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants.UCSysOptionHolidaysAndWeekendsClasses
{
    /// <summary>
    /// Календарь, которым правится ячейка даты.
    /// </summary>
    public class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        /// <summary>
        /// Set by every picker change and reported to the grid through EditingControlValueChanged,
        /// which the grid also uses to clear it.
        /// </summary>
        private bool valueChanged;

        public CalendarEditingControl()
        {
            Format = DateTimePickerFormat.Short;
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public object EditingControlFormattedValue
        {
            // The text uses the current culture's short date pattern, which matches the Short
            // format set in the constructor.
            get { return Value.ToShortDateString(); }
            set
            {
                var text = value as string;
                DateTime date;
                // A non-string or unparsable value leaves the date unchanged; for example, null or
                // "abc" keeps the current date.
                if (text != null && DateTime.TryParse(text, out date))
                    Value = date;
            }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        /// <summary>Клавиши перемещения по дате остаются календарю.</summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with Keys.KeyCode drops the modifier bits, so Shift+Left still counts as
            // Left. Any other key goes to the grid whenever the grid wants it.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // The change is flagged and the grid is told before the base event is raised.
            // NotifyCurrentCellDirty makes the grid treat the cell as needing a commit.
            valueChanged = true;
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
