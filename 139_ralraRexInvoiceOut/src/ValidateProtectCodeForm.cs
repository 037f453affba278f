/*
 * Asks for a line's protect code and closes with OK only after CodeMatches accepts the input; a
 * mismatch shows a red message and keeps the dialog open for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Подтверждение защитного кода товара строки: ОК только при совпадении введённого кода с
    /// PROTECT_CODE строки (без учёта пробелов по краям и регистра).
    /// </summary>
    public class ValidateProtectCodeForm : Form
    {
        private readonly INVOICE_OUT_ITEM _item;
        private readonly TextBox tbCode;
        /// <summary>
        /// Stays empty until a mismatch; it is never cleared, because a match closes the dialog.
        /// </summary>
        private readonly Label lblError;

        public ValidateProtectCodeForm(INVOICE_OUT_ITEM item)
        {
            _item = item;
            Text = "Защитный код";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 130);
            var lblGoods = new Label { Text = item.GOODS_NAME, Location = new Point(10, 10), Size = new Size(340, 30) };
            tbCode = new TextBox { Location = new Point(130, 45), Size = new Size(220, 20) };
            lblError = new Label { Location = new Point(10, 72), AutoSize = true, ForeColor = Color.Red };
            var bOk = new Button { Text = "OK", Location = new Point(194, 98), Size = new Size(75, 23) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(275, 98), Size = new Size(75, 23) };
            bOk.Click += (s, e) => Confirm();
            Controls.Add(new Label { Text = "Защитный код:", AutoSize = true, Location = new Point(10, 48) });
            Controls.AddRange(new Control[] { lblGoods, tbCode, lblError, bOk, bCancel });
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Введённый код совпадает с кодом строки.
        /// </summary>
        public bool CodeMatches(string code)
        {
            // Nulls become empty text before trimming, and the comparison ignores case without
            // culture rules, so " ab12 " matches "AB12".
            return string.Equals((code ?? string.Empty).Trim(), (_item.PROTECT_CODE ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private void Confirm()
        {
            // On a mismatch the typed text is selected and focused, so the next entry replaces it.
            if (!CodeMatches(tbCode.Text))
            {
                lblError.Text = "Код не совпадает с защитным кодом товара.";
                tbCode.SelectAll();
                tbCode.Focus();
                return;
            }
            // The OK button has no DialogResult of its own, so Enter and OK close the form only
            // here.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
