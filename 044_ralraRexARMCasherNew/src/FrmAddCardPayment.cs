/*
 * Collects a card number, card type and amount for one payment and validates them with an
 * ErrorProvider. The constructor clears the inputs and, when LSPoint is enabled and has a positive
 * paid amount, prefills the amount, card number and type name from it. On Load the validators run
 * once for the starting values, the card types are bound from the cash register driver, and any
 * remembered type name is applied. Enter closes with OK only when neither input shows an error;
 * Escape cancels.
 */
using System;
using System.Windows.Forms;
using ralraRex.ARMCasher.Controls;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.KKMWrapper;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.LSPoint.Worker;

namespace ralraRex.ARMCasherNew
{
    public partial class FrmAddCardPayment : FrmHelpForm
    {
        #region Свойства

        /// <summary>
        /// Upper limit for the payment amount, checked in txtSum_TextChanged; the caller should set
        /// it before the form loads, because at the default of 0 every positive sum is flagged.
        /// </summary>
        private decimal reminder;
        /// <summary>
        /// Остаток суммы чека
        /// </summary>
        public decimal Reminder
        {
            get { return reminder; }
            set { reminder = value; }
        }

        /// <summary>
        /// Номер карты
        /// </summary>
        public string CardNumber
        {
            get { return txtCardNumber.Text; }
            set { txtCardNumber.Text = value; }
        }

        /// <summary>
        /// Сумма платежа
        /// </summary>
        public decimal Sum
        {
            get { return txtSum.Value; }
            set { txtSum.Value = value; }
        }

        /// <summary>
        /// Holds a requested type name until Load binds the combo box; the getter reads the combo's
        /// current text instead, so a value set here is not read back before Load.
        /// </summary>
        private string paymentCardTypeName;

        /// <summary>
        /// Название типа карты оплаты
        /// </summary>
        public string PaymentCardTypeName
        {
            get { return cmbPaymentCardType.Text; }
            set { this.paymentCardTypeName = value; }
        }

        #endregion


        public FrmAddCardPayment()
        {
            InitializeComponent();
            txtCardNumber.Text = string.Empty;
            txtSum.Value = 0;

            // Prefill happens only when LSPoint reports a positive paid amount, e.g. PaidCard 250
            // gives Sum 250 and type "LSPoint".
            if (AppConfigurator.EnableLSPoint && LSPointWorker.Instance.PaidCard>0)
            {
                this.Sum = LSPointWorker.Instance.PaidCard;
                this.CardNumber = LSPointWorker.Instance.CardNumber;
                this.PaymentCardTypeName = "LSPoint";
            }
        }


        #region Обработчики событий

        private void FrmAddCardPayment_Load(object sender, EventArgs e)
        {
            Object2Control();
            txtCardNumber.Focus();

            try
            {
                CASH_REGISTER_PAYMENT_TYPES_BL bl = new CASH_REGISTER_PAYMENT_TYPES_BL();
                // The remembered name is applied after binding, so it is matched against the
                // loaded card types.
                cmbPaymentCardType.DataSource = bl.List(AppConfigurator.KKMSettings.kkmDriverDllPath);
                if (this.paymentCardTypeName != null)
                    cmbPaymentCardType.Text = this.paymentCardTypeName;
            }
            catch (Exception exception)
            {
                // If loading fails, the error is logged and the combo stays unbound, but the form
                // still opens and any typed text becomes PaymentCardTypeName.
                ARMLogger.Error(exception.Message);
                ARMLogger.Error(exception.ToString());
            }
        }

        private void SetError(Control control, string errorText)
        {
            errorProvider.SetError(control, errorText);
        }

        private void txtSum_OnValueChanged(object sender, EventArgs e)
        {
            // Value changes reuse the same check as text edits.
            txtSum_TextChanged(sender, e);
        }

        private void txtCardNumber_TextChanged(object sender, EventArgs e)
        {
            if (txtCardNumber.Text.Trim() == string.Empty)
            {
                SetError(txtCardNumber, "Не задан номер карты");
            }
            else
            {
                SetError(txtCardNumber, string.Empty);
            }
        }

        private void txtSum_TextChanged(object sender, EventArgs e)
        {
            // With Reminder 100, a sum of 0 gets the zero message, 150 gets the limit message, and
            // 100 clears the error.
            if (txtSum.Value == 0)
            {
                SetError(txtSum, "Сумма платежа не может быть нулевой");
            }
            else if (txtSum.Value > reminder)
            {
                SetError(txtSum, "Сумма платежей не должна превышать сумму чека");
            }
            else
                SetError(txtSum, string.Empty);
        }

        #endregion


        #region Вспомогательные методы

        private void Object2Control()
        {
            // Both handlers ignore their arguments, so calling them with nulls shows errors for
            // the starting values before any edit.
            txtSum_TextChanged(null, null);
            txtCardNumber_TextChanged(null, null);
        }

        #endregion


        #region Переопределённые методы

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return:
                    {
                        // The card type is not checked, so an empty type does not block OK; the
                        // key still goes on to the base handler.
                        if (errorProvider.GetError(txtCardNumber) == string.Empty &&
                            errorProvider.GetError(txtSum) == string.Empty)
                        {
                            DialogResult = DialogResult.OK;
                        }

                    } break;
                case Keys.Escape:
                {
                       DialogResult = DialogResult.Cancel;
                    } break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Only the type text is cleared; the card number and the amount stay as they are.
            cmbPaymentCardType.Text = string.Empty;
        }
    }
}
