/*
 * Modal prompt for a signed correction amount; the form saves nothing, so the caller reads
 * CorrectionSumm after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Cheque.Client
{
    /// <summary>
    /// Ввод поправки суммы чека или строки чека.
    /// </summary>
    public class FrmCorrection : Form
    {
        private readonly NumericUpDown numSumm = new NumericUpDown();

        public FrmCorrection()
        {
            Text = "Корректировка суммы";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 80);

            var label = new Label { Text = "Сумма корректировки:", Location = new Point(10, 14), AutoSize = true };
            // Two decimal places and a range of -1,000,000,000 to 1,000,000,000 allow both
            // positive and negative corrections.
            numSumm.DecimalPlaces = 2;
            numSumm.Minimum = -1000000000m;
            numSumm.Maximum = 1000000000m;
            numSumm.SetBounds(150, 10, 140, 20);
            // The OK button closes the dialog with OK through its DialogResult alone; no check
            // runs on the value.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            btnOk.SetBounds(134, 46, 75, 23);
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(215, 46, 75, 23);
            Controls.AddRange(new Control[] { label, numSumm, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public decimal CorrectionSumm
        {
            get { return numSumm.Value; }
            // NumericUpDown throws on values outside Minimum..Maximum, so the setter clamps first:
            // 2,000,000,000 becomes 1,000,000,000 and -5,000,000,000 becomes -1,000,000,000.
            set { numSumm.Value = Math.Max(numSumm.Minimum, Math.Min(numSumm.Maximum, value)); }
        }
    }
}
