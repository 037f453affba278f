/*
 * Asks in a small modal dialog for the code a goods item has on the scales. SetScalesGoodsCode
 * opens the dialog on a ScalesGoods, shows the goods text and returns the number entered, or null
 * on cancel. The goods object itself is never changed here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Scales.Model;

namespace ralraRex.Scales.UI
{
    /// <summary>
    /// Ввод кода товара на весах (номер PLU).
    /// </summary>
    public class ScalesGoodsCodeForm : Form
    {
        private readonly NumericUpDown numCode;

        private ScalesGoodsCodeForm(ScalesGoods goods)
        {
            // A goods item without a code starts at 1, the lowest allowed value. Codes range from
            // 1 to 999999.
            numCode = new NumericUpDown { Dock = DockStyle.Top, Minimum = 1, Maximum = 999999, Value = goods.ScalesCode ?? 1 };

            // OK closes the dialog directly, because the number box cannot hold a value outside
            // its range.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            pnlButtons.Controls.Add(btnOk);
            pnlButtons.Controls.Add(btnCancel);

            Controls.Add(numCode);
            // The label shows the goods item's text so the user can see which item the code is
            // for.
            Controls.Add(new Label { Text = goods.ToString(), Dock = DockStyle.Top, AutoEllipsis = true });
            Controls.Add(pnlButtons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Text = "Код товара на весах";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 85);
        }

        /// <summary>
        /// Код товара на весах, введённый пользователем; null, если пользователь отказался.
        /// </summary>
        public static int? SetScalesGoodsCode(ScalesGoods goods)
        {
            using (var form = new ScalesGoodsCodeForm(goods))
            {
                // The upper bound of 999999 keeps the cast of the decimal value within int.
                return form.ShowDialog() == DialogResult.OK ? (int)form.numCode.Value : (int?)null;
            }
        }
    }
}
