/*
 * Defines a grid cell that holds a date, shows it in short date format and edits it through
 * CalendarEditingControl. CalendarColumn uses it as the template for every cell in the column.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants.UCSysOptionHolidaysAndWeekendsClasses
{
    /// <summary>
    /// Ячейка даты (без времени), которая правится календарём; новая строка получает сегодняшнюю
    /// дату.
    /// </summary>
    public class CalendarCell : DataGridViewTextBoxCell
    {
        public CalendarCell()
        {
            // The "d" format string shows the culture's short date, so any time part of the value
            // is hidden.
            Style.Format = "d";
        }

        public override Type EditType
        {
            get { return typeof(CalendarEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

        public override object DefaultNewRowValue
        {
            get { return DateTime.Today; }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var editor = DataGridView.EditingControl as CalendarEditingControl;
            if (editor == null)
                return;
            // Copies the cell value into the picker after base setup. A null, DBNull or other
            // non-DateTime value opens the picker on today instead.
            object value = Value;
            editor.Value = value is DateTime ? (DateTime)value : DateTime.Today;
        }
    }
}
