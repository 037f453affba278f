/*
 * Supplies a date column whose cells are CalendarCell. It is titled and fills the grid width left
 * over by other columns.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants.UCSysOptionHolidaysAndWeekendsClasses
{
    /// <summary>
    /// Колонка дат таблицы праздничных и выходных дней: ячейки правятся календарём.
    /// </summary>
    public class CalendarColumn : DataGridViewColumn
    {
        public CalendarColumn()
            : base(new CalendarCell())
        {
            HeaderText = "Дата";
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // Any template other than CalendarCell is rejected, so cells added to the column
                // keep editing through the calendar. Null passes on to the base class unchanged.
                if (value != null && !(value is CalendarCell))
                    throw new InvalidCastException("Шаблон ячейки должен быть CalendarCell");
                base.CellTemplate = value;
            }
        }
    }
}
