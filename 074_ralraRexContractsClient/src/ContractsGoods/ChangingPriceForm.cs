/*
 * A modal dialog for entering a new price for a contract goods line. The caller passes the current
 * price to ShowDialog(decimal), and after an OK result reads the edited value from Price. The
 * buttons' DialogResult values close the form, and Enter and Esc act as OK and Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    /// <summary>
    /// Изменение цены товара контракта: показывает текущее значение, OK принимает новое.
    /// </summary>
    public class ChangingPriceForm : Form
    {
        private readonly NumericUpDown editor;

        public ChangingPriceForm()
        {
            editor = new NumericUpDown { Maximum = 999999999m, DecimalPlaces = 2, Width = 150 };
            var label = new Label { Text = "Новая цена:", AutoSize = true, Location = new Point(9, 12) };
            editor.Location = new Point(150, 9);
            var bOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 42) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(235, 42) };

            Text = "Изменение цены";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 76);
            AcceptButton = bOK;
            CancelButton = bCancel;
            Controls.AddRange(new Control[] { label, editor, bOK, bCancel });
        }

        public decimal Price
        {
            get { return editor.Value; }
        }

        public DialogResult ShowDialog(decimal price)
        {
            // NumericUpDown throws when Value falls outside Minimum..Maximum, so the incoming
            // price is clamped to 0..999999999 first; for example -5 shows as 0 and 1500000000
            // shows as 999999999.
            editor.Value = Math.Max(0, Math.Min(editor.Maximum, price));
            return ShowDialog();
        }
    }
}
