/*
 * Asks how much of a position to return, with up to three decimal places, kept between 0 and
 * MaxQuantity by the NumericUpDown. Set MaxQuantity before Quantity, because the Quantity setter
 * clamps to whatever the maximum is at that moment. Enter and Esc act through AcceptButton and
 * CancelButton, returning OK or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Количество позиции к возврату: не больше проданного (MaxQuantity), дробное — для делённого
    /// товара. Enter — вернуть (Quantity), Esc — отказ.
    /// </summary>
    public class FrmReturnQuantity : Form
    {
        private readonly NumericUpDown _numQuantity;

        public FrmReturnQuantity()
        {
            Text = "Количество к возврату";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            KeyPreview = true;
            ClientSize = new Size(320, 80);

            // Maximum starts at decimal.MaxValue, so any quantity is accepted until MaxQuantity is
            // set.
            _numQuantity = new NumericUpDown
            {
                Location = new Point(12, 14),
                Width = 120,
                DecimalPlaces = 3,
                Minimum = 0,
                Maximum = decimal.MaxValue
            };
            var btnOk = new Button { Text = "Вернуть", DialogResult = DialogResult.OK, Location = new Point(142, 12), Width = 80 };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(228, 12), Width = 80 };
            Controls.AddRange(new Control[] { _numQuantity, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>Количество к возврату (введённое кассиром).</summary>
        public decimal Quantity
        {
            get { return _numQuantity.Value; }
            // The value is clamped because NumericUpDown throws on a value outside its range. With
            // MaxQuantity 2, setting 5 gives 2 and setting -1 gives 0.
            set { _numQuantity.Value = Math.Max(_numQuantity.Minimum, Math.Min(_numQuantity.Maximum, value)); }
        }

        /// <summary>Наибольшее количество к возврату (продано по позиции).</summary>
        public decimal MaxQuantity
        {
            get { return _numQuantity.Maximum; }
            // A negative maximum becomes 0, so the maximum never drops below Minimum. Lowering the
            // maximum also pulls a larger current value down: a value of 3 becomes 1.5 when
            // MaxQuantity is set to 1.5.
            set { _numQuantity.Maximum = Math.Max(0, value); }
        }
    }
}
