/*
 * Records a cash deposit into the till. On Load a CASH_IN cheque is created through ChequeManager
 * and the cashier types the amount. F9 then loads that cheque with a single payment for the sum,
 * asks for confirmation through ChequeManager.AskBeforeChequePrint and prints it. The error text
 * that the ErrorProvider shows on the amount field also serves as the validation flag that F9
 * checks. However the form closes, the forming cash cheque is deleted and OnEndCheque is raised
 * with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMUtils;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.Controls;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Внесение наличных в кассу (Shift+F1): сумма вводится кассиром, F9 печатает чек внесения,
    /// Esc закрывает окно. Парное окну изъятия (FrmCashOut).
    /// </summary>
    public class FrmCashIn : BaseFocusedForm
    {
        private readonly NumericTextBox txtCashSum;
        private readonly ErrorProvider errorProvider = new ErrorProvider();
        /// <summary>
        /// The cheque is created in the Load handler, not in the constructor, so F9 and FormClosed
        /// rely on Load having run.
        /// </summary>
        private CHEQUE cashInCheque;

        public decimal Cash
        {
            get { return txtCashSum.Value; }
        }

        public FrmCashIn()
        {
            Text = "Внесение";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 90);

            var lblCash = new Label { Text = "Сумма внесения:", Location = new Point(12, 15), AutoSize = true };
            txtCashSum = new NumericTextBox { Location = new Point(160, 12), Width = 170 };
            txtCashSum.TextChanged += txtCashSum_TextChanged;
            // The handler is attached before this first assignment, so any TextChanged that the
            // assignment raises already sets the error state.
            txtCashSum.Value = 0;
            var lblKeys = new Label { Text = "F9 — печать, Esc — отмена", Location = new Point(12, 55), AutoSize = true };
            Controls.AddRange(new Control[] { lblCash, txtCashSum, lblKeys });

            Load += FrmCashIn_Load;
            FormClosed += FrmCashIn_FormClosed;
        }

        private bool F9()
        {
            // The exception is not caught in this class, so it leaves ProcessCmdKey and the cheque
            // is left unchanged.
            if (DBUtils.IsOffline && AppConfigurator.DisableOfflineWork) throw new Exception("Печать чеков в оффлайн режиме запрещена");

            // Clearing first means that a second F9 after a declined prompt still leaves exactly
            // one payment, equal to SUMM.
            cashInCheque.ClearChequePayments();
            cashInCheque.AddChequePayment(new CHEQUE_PAYMENT(txtCashSum.Value));
            cashInCheque.SUMM = txtCashSum.Value;

            // If the cashier declines the prompt, F9 returns false and the form stays open for
            // another try.
            if (ChequeManager.AskBeforeChequePrint(cashInCheque, false))
            {
                ChequeManager.PrintCheque(cashInCheque, true);
                return true;
            }
            return false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.F9:
                    // Печать только для суммы больше нуля (нет текста ошибки у поля).
                    if (errorProvider.GetError(txtCashSum) == string.Empty && F9())
                        Close();
                    // True is returned even when printing is refused or blocked, so F9 never
                    // reaches the base handler.
                    return true;
                case Keys.Escape:
                    // On the modal form this closes the window, which runs the FormClosed cleanup.
                    DialogResult = DialogResult.Cancel;
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void txtCashSum_TextChanged(object sender, EventArgs e)
        {
            // Any amount of 0 or below sets the message, and 150, for example, resets it to
            // string.Empty, the exact value that F9 compares against.
            errorProvider.SetError(txtCashSum, txtCashSum.Value <= 0 ? "Сумма внесения не может быть нулевой" : string.Empty);
        }

        private void FrmCashIn_Load(object sender, EventArgs e)
        {
            cashInCheque = ChequeManager.CreateCashCheque(ChequeType.CASH_IN);
        }

        private void FrmCashIn_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Формируемый чек внесения удаляется при любом закрытии, напечатан он или нет.
            CHEQUE_BL.DeleteFormingCashCheque();
            // OnEndCheque receives the cheque object even when it was never printed.
            BusinessLogicEvents.Instance.OnEndCheque(this, new EndChequeEvent(cashInCheque));
        }

        protected override void Dispose(bool disposing)
        {
            // The ErrorProvider is not placed in a components container, so it is disposed here
            // explicitly.
            if (disposing)
                errorProvider.Dispose();
            base.Dispose(disposing);
        }
    }
}
