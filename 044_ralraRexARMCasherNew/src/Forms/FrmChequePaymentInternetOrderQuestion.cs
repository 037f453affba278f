/*
 * Asks the cashier how to refund a paid online order and returns the answer as a string. Both
 * payment buttons close the dialog with OK and record their choice in their Click handlers, which
 * run before ShowDialog returns. Cancel or Esc close with Cancel and leave the choice unset.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Возврат по оплаченному онлайн интернет-заказу: кассир выбирает, как вернуть деньги —
    /// наличными ("CashPayment") или на карту ("CardPayment"). Esc — отказ от возврата.
    /// </summary>
    public class FrmChequePaymentInternetOrderQuestion : Form
    {
        /// <summary>
        /// Null until a payment button is clicked; if the same form is shown again, it keeps the
        /// earlier choice.
        /// </summary>
        private string _paymentType;

        public FrmChequePaymentInternetOrderQuestion()
        {
            Text = "Возврат по интернет-заказу";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 90);

            var label = new Label { Text = "Каким способом вернуть деньги покупателю?", Location = new Point(12, 12), AutoSize = true };
            var btnCash = new Button { Text = "Наличными", DialogResult = DialogResult.OK, Location = new Point(12, 48), Width = 100 };
            btnCash.Click += (s, e) => _paymentType = "CashPayment";
            var btnCard = new Button { Text = "На карту", DialogResult = DialogResult.OK, Location = new Point(118, 48), Width = 100 };
            btnCard.Click += (s, e) => _paymentType = "CardPayment";
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(248, 48), Width = 100 };
            Controls.AddRange(new Control[] { label, btnCash, btnCard, btnCancel });
            CancelButton = btnCancel;
        }

        /// <summary>Выбранный способ возврата: "CashPayment" или "CardPayment" (null — не выбран).</summary>
        public string GetPaymentType()
        {
            return _paymentType;
        }
    }
}
