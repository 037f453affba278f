/*
 * Asks for a period of whole days using two date pickers, both starting at today. After OK the
 * caller reads DateStart and DateEnd. These turn the picked days into the start of the first day
 * and the last second of the last day, so the default period is the whole of today.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Выбор периода (F11 в списке непробитых чеков): с какого и по какой день включительно.
    /// Enter — выбрать, Esc — отмена.
    /// </summary>
    public class FrmDatePeriod : Form
    {
        private readonly DateTimePicker _start;
        private readonly DateTimePicker _end;

        public FrmDatePeriod()
        {
            Text = "Выбор периода";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 110);

            _start = AddPicker("с", 12);
            _end = AddPicker("по", 44);
            var ok = new Button { Text = "Выбрать", DialogResult = DialogResult.OK, Location = new Point(132, 78), Width = 75 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(213, 78), Width = 75 };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Adds a caption label and a short-format picker on one row at the given top offset, and
        /// returns the picker.
        /// </summary>
        private DateTimePicker AddPicker(string caption, int top)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 4), Width = 40 });
            var picker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Short,
                Value = DateTime.Today,
                Location = new Point(52, top),
                Width = 236
            };
            Controls.Add(picker);
            return picker;
        }

        /// <summary>Начало периода: первый день, 00:00.</summary>
        public DateTime DateStart
        {
            get { return _start.Value.Date; }
        }

        /// <summary>Конец периода: последняя секунда последнего дня (день входит в период).</summary>
        public DateTime DateEnd
        {
            // Next midnight minus one second: picking some day gives that day at 23:59:59. Moments
            // after that last second, within the same day, fall outside the period.
            get { return _end.Value.Date.AddDays(1).AddSeconds(-1); }
        }
    }
}
