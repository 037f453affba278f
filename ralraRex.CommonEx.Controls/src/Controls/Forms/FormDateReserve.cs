using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls.Forms
{
    /// <summary>
    /// Вопрос даты, до которой держать резерв: по умолчанию сегодня плюс число дней резерва из
    /// настроек. Дату раньше сегодняшней выбрать нельзя.
    /// </summary>
    public class FormDateReserve : Form
    {
        private readonly DateTimePicker datePicker;

        public FormDateReserve(int reserveDays)
        {
            Text = "Резерв до";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(260, 90);

            Label label = new Label { Text = "Держать резерв до:", Location = new Point(12, 15), AutoSize = true };
            datePicker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Short,
                Location = new Point(130, 12),
                Width = 110,
                MinDate = DateTime.Today,
                Value = DateTime.Today.AddDays(Math.Max(0, reserveDays))
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(84, 52) };
            Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(165, 52) };
            Controls.AddRange(new Control[] { label, datePicker, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Выбранная дата резерва.
        /// </summary>
        public DateTime DateReserve
        {
            get { return datePicker.Value.Date; }
            set { datePicker.Value = value < datePicker.MinDate ? datePicker.MinDate : value; }
        }
    }
}
