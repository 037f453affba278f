/*
 * Asks for a refund amount in a small dialog with a spinner. Result is set only when OK passes the
 * check in Accept. Cancel leaves it at 0 and closes through the button's DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMPinpad.MKB
{
    /// <summary>
    /// Ввод суммы возврата (в рублях) для сервисной операции "Возврат".
    /// </summary>
    public class AskChequeSum : Form
    {
        private readonly NumericUpDown numSum;

        public decimal Result { get; private set; }

        public AskChequeSum()
        {
            // The spinner accepts 0 to 99 999 999 with two decimal places. Since Minimum is 0, a
            // negative value never reaches Accept.
            numSum = new NumericUpDown
            {
                Dock = DockStyle.Top,
                DecimalPlaces = 2,
                Minimum = 0,
                Maximum = 99999999,
                Increment = 1
            };

            var btnOk = new Button { Text = "OK", Dock = DockStyle.Right };
            // OK has no DialogResult, so closing happens only through Accept after the check.
            btnOk.Click += (sender, e) => Accept();
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            pnlButtons.Controls.Add(btnOk);
            pnlButtons.Controls.Add(btnCancel);

            Controls.Add(numSum);
            Controls.Add(pnlButtons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Text = "Сумма возврата";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(260, 70);
        }

        private void Accept()
        {
            // Сумма возврата должна быть больше нуля.
            if (numSum.Value <= 0)
            {
                MessageBox.Show(this, "Укажите сумму возврата", Text);
                return;
            }

            // Result is written only on success. It is a decimal taken straight from the spinner,
            // with two decimal places.
            Result = numSum.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
