/*
 * Asks for a single day using one picker that starts at today. Date strips the time when read and
 * when set, so callers always get and give midnight of the chosen day. OK or Enter confirm, Cancel
 * or Esc decline.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Выбор дня (F11 в списках чеков): Enter — выбрать, Esc — отмена. Date — выбранный день без
    /// времени.
    /// </summary>
    public class FrmDatePicker : Form
    {
        private readonly DateTimePicker _picker;

        public FrmDatePicker()
        {
            Text = "Выбор даты";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            KeyPreview = true;
            ClientSize = new Size(260, 80);

            // Value starts at today, so a caller that sets nothing gets today's date.
            _picker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Short,
                Value = DateTime.Today,
                Location = new Point(12, 12),
                Width = 236,
                Font = new Font("Arial", 12f)
            };
            var ok = new Button { Text = "Выбрать", DialogResult = DialogResult.OK, Location = new Point(92, 48), Width = 75 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(173, 48), Width = 75 };

            Controls.Add(_picker);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Выбранный день (00:00).</summary>
        public DateTime Date
        {
            get { return _picker.Value.Date; }
            // Only the day of the given value is kept; a value outside the picker's allowed range
            // throws.
            set { _picker.Value = value.Date; }
        }
    }
}
