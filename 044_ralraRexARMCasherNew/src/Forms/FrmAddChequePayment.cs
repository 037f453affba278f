using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Безналичная оплата чека, проведённая кассиром помимо пинпада (в банке или через терминал
    /// Сбербанка): кассир вводит номер карты и сумму (не больше неоплаченного остатка), OK добавляет
    /// платёж картой в чек.
    /// </summary>
    public static class FrmAddChequePayment
    {
        /// <summary>Где проведена оплата: в банке или в терминале Сбербанка.</summary>
        public enum Mode
        {
            Bank,
            Sber
        }

        public static DialogResult ShowForm(Mode mode, CHEQUE cheque)
        {
            decimal rest = cheque.SUMM - cheque.CHEQUE_PAYMENTS_SUM;
            using (var form = new FrmAddCardPayment())
            {
                form.Text = mode == Mode.Sber ? "Оплата через терминал Сбербанка" : "Безналичная оплата";
                form.Reminder = rest;
                form.Sum = rest > 0 ? rest : 0m;
                form.PaymentCardTypeName = mode == Mode.Sber ? "Сбербанк" : "Банк";

                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    var payment = new CHEQUE_PAYMENT(form.Sum, PaymentType.Noncash, form.CardNumber, null)
                    {
                        PAYMENT_TYPE_NAME = form.PaymentCardTypeName
                    };
                    cheque.AddChequePayment(payment);
                }
                return result;
            }
        }
    }
}
