/*
 * Modal dialog asking how to fix the manufacturing date: either the date itself or an expiry date
 * with a shelf life in days. Only the fields of the chosen mode are enabled, and UpdateMode
 * switches them whenever the first radio button changes. The caller reads ShelfLifeMode after the
 * OK result and then uses either ManufacturingDate or ExpirationDate with ShelfLife. The form
 * itself computes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Movement.Client.ManufacturingDate
{
    /// <summary>
    /// Ввод даты изготовления товара при снятии признака маркировки: либо сама дата изготовления,
    /// либо (ShelfLifeMode) срок годности и срок хранения в днях, из которых она вычисляется.
    /// </summary>
    public class FillManufacturingDateForm : Form
    {
        private readonly RadioButton rbManufacturingDate;
        private readonly RadioButton rbShelfLife;
        private readonly DateTimePicker dtpManufacturingDate;
        private readonly DateTimePicker dtpExpirationDate;
        private readonly NumericUpDown numShelfLife;

        public FillManufacturingDateForm()
        {
            Text = "Дата изготовления товара";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 170);

            // Entering the date directly is the default mode.
            rbManufacturingDate = new RadioButton { Text = "Дата изготовления:", Location = new Point(12, 12), Size = new Size(150, 20), Checked = true };
            dtpManufacturingDate = new DateTimePicker { Location = new Point(170, 12), Size = new Size(170, 20), Format = DateTimePickerFormat.Short };
            rbShelfLife = new RadioButton { Text = "По сроку годности", Location = new Point(12, 44), Size = new Size(200, 20) };
            var lblExpiration = new Label { Text = "Годен до:", Location = new Point(30, 72), Size = new Size(130, 20) };
            dtpExpirationDate = new DateTimePicker { Location = new Point(170, 70), Size = new Size(170, 20), Format = DateTimePickerFormat.Short };
            var lblShelfLife = new Label { Text = "Срок годности, дней:", Location = new Point(30, 100), Size = new Size(130, 20) };
            // The shelf life is limited to 0 through 36500 days, about one hundred years.
            numShelfLife = new NumericUpDown { Location = new Point(170, 98), Size = new Size(80, 20), Minimum = 0, Maximum = 36500 };
            // These buttons close the dialog with their DialogResult when it is shown with
            // ShowDialog, and Enter and Esc map to them below.
            var btnOk = new Button { Text = "ОК", DialogResult = DialogResult.OK, Location = new Point(184, 135), Size = new Size(75, 25) };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(265, 135), Size = new Size(75, 25) };

            // One handler is enough, because both radio buttons share a container and checking one
            // unchecks the other, which raises this event as well.
            rbManufacturingDate.CheckedChanged += (s, e) => UpdateMode();
            Controls.AddRange(new Control[] { rbManufacturingDate, dtpManufacturingDate, rbShelfLife, lblExpiration, dtpExpirationDate, lblShelfLife, numShelfLife, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Called once here so the expiry fields start disabled.
            UpdateMode();
        }

        /// <summary>
        /// true - дата изготовления вычисляется из срока годности и срока хранения.
        /// </summary>
        public bool ShelfLifeMode
        {
            get { return rbShelfLife.Checked; }
        }

        public DateTime ManufacturingDate
        {
            // Date drops the time of day the picker keeps with its value.
            get { return dtpManufacturingDate.Value.Date; }
        }

        public DateTime ExpirationDate
        {
            get { return dtpExpirationDate.Value.Date; }
        }

        public int ShelfLife
        {
            // The control shows no decimal places by default and its maximum fits in int, so the
            // cast keeps the whole number of days.
            get { return (int)numShelfLife.Value; }
        }

        private void UpdateMode()
        {
            // Disabled pickers still return values, so callers have to check ShelfLifeMode to know
            // which properties count.
            dtpManufacturingDate.Enabled = !ShelfLifeMode;
            dtpExpirationDate.Enabled = numShelfLife.Enabled = ShelfLifeMode;
        }
    }
}
