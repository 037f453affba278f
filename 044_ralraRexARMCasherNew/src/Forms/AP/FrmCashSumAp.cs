/*
 * Cash-payment dialog for a cheque: the caller sets Cheque before showing it, Load reduces the
 * cheque's SUMM to the amount still due and fills the fields, and typing in the received field
 * updates the displayed change. Enter validates the received amount, then stores it on the cheque,
 * adds a cash payment and closes with OK. Escape puts SUMM back to its earlier value and closes
 * with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Controls;
using ralraRex.ARMCasherNew.Controls;
using static ralraRex.ARMCasherNew.Controls.ARMShotcutTooltipPanel;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Forms.AP
{
    /// <summary>
    /// Форма ввода наличных
    /// </summary>
    public class FrmCashSumAp : BaseFocusedForm
    {
        private CHEQUE cheque;
        /// <summary>
        /// Holds SUMM as it was before Load reduced it, so Escape can restore it; the OK path
        /// leaves the reduced value on the cheque.
        /// </summary>
        private decimal originalSumm;

        private IContainer components;
        private NumericTextBox txtCashSum;
        protected ARMLabel lblChange;
        protected ARMLabel lblSum;
        protected TextBox txtChange;
        protected TextBox txtSum;
        protected ARMLabel armLabel1;

        public CHEQUE Cheque
        {
            get { return cheque; }
            set { cheque = value; }
        }


        public FrmCashSumAp()
        {
            InitializeComponent();
            _focusedControl = txtCashSum;
            stpMain.Items.Add(new ARMShotcutTooltipPanelItem(Keys.None, Keys.Enter, "Печать чека", ArmStyle.Old));
            stpMain.Items.Add(new ARMShotcutTooltipPanelItem(Keys.None, Keys.Escape, "Закрыть", ArmStyle.Old));
        }

        private void FrmCashSumAp_Load(object sender, EventArgs e)
        {
            // Reduces the cheque's own SUMM to what is left after prepayment and credit; cancelling
            // with Escape restores the original value. Example: 1000 with 200
            // prepaid and 100 on credit leaves 700.
            originalSumm = cheque.SUMM;
            cheque.SUMM = cheque.SUMM - (cheque.SUM_PREPAYMENT + cheque.SUM_CREDIT);
            txtSum.Text = cheque.SUMM.ToString("#0.00");
            // Prefills the received amount with the larger of an earlier Recive and the sum due,
            // e.g. Recive 1000 against 700 due shows 1000.
            txtCashSum.Value = cheque.Recive > cheque.SUMM ? cheque.Recive : cheque.SUMM;
        }

        /// <summary>
        /// Upper bound for the received amount, checked on Enter after the below-sum check;
        /// anything above it is rejected and the field reset to zero.
        /// </summary>
        private static decimal MAX_KKM_SUM = new decimal(1410065407, 2, 0, false, 2);

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                // печать чека
                case Keys.Enter:
                    // An amount below the sum due is rejected only when mixed payment is off; with
                    // it on, a partial amount such as 500 against 700 goes on to the payment
                    // branch.
                    if (txtCashSum.Value < cheque.SUMM && !AppConfigurator.EnableMixPayment)
                    {
                        UtilsArm.ShowMessageExclamationOK("Сумма в поле \"Получено\" не может быть меньше суммы чека!", "Ошибка");
                        txtCashSum.Value = 0.00m;
                        txtCashSum.Focus();
                        txtCashSum.SelectAll();
                    }
                    else if (txtCashSum.Value > MAX_KKM_SUM)
                    {
                        UtilsArm.ShowMessageExclamationOK("Проверьте сумму в поле \"Получено\"!", "Ошибка");
                        txtCashSum.Value = 0.00m;
                        txtCashSum.Focus();
                        txtCashSum.SelectAll();
                    }
                    else
                    {
                        cheque.Recive = txtCashSum.Value;
                        // The payment is capped at the sum due while Recive keeps the full amount
                        // handed over: 1000 received against 700 due gives Recive 1000 and a
                        // payment of 700, and with mixed payment 500 received gives a payment of
                        // 500.
                        cheque.AddChequePayment(new CHEQUE_PAYMENT(cheque.SUMM<txtCashSum.Value?cheque.SUMM:txtCashSum.Value));
                        BusinessEventsLogger.Instance.SaveMessage(String.Format("Ввод наличных на сумму {0}", cheque.Recive));
                        DialogResult = DialogResult.OK;
                    }
                    break;
                case Keys.Escape:
                    cheque.SUMM = originalSumm;
                    DialogResult = DialogResult.Cancel;
                    break;
            }
            // The base handler runs for every key, handled or not, so Enter and Escape are passed
            // on after DialogResult is set.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void txtCashSum_TextChanged(object sender, EventArgs e)
        {
            // Change is received minus due, e.g. 1000 - 700 shows 300.00; a zero amount shows 0.00
            // instead of a negative figure, while a partial 500 shows -200.00. It reads cheque, so
            // it depends on Cheque being set before the value changes.
            txtChange.Text = (txtCashSum.Value == 0) ? txtCashSum.Value.ToString("#0.00") : (txtCashSum.Value - cheque.SUMM).ToString("#0.00");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtCashSum = new NumericTextBox();
            this.lblChange = new ARMLabel();
            this.lblSum = new ARMLabel();
            this.txtChange = new TextBox();
            this.txtSum = new TextBox();
            this.armLabel1 = new ARMLabel();
            this.SuspendLayout();
            // 
            // txtCashSum
            // 
            this.txtCashSum.DecimalDigitCount = 2;
            this.txtCashSum.Font = new Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.txtCashSum.Location = new Point(207, 31);
            this.txtCashSum.MaxValue = new decimal(new int[] { -1, -1, -1, 0 });
            this.txtCashSum.Name = "txtCashSum";
            this.txtCashSum.NumericDigitCount = 10;
            this.txtCashSum.Size = new Size(205, 44);
            this.txtCashSum.TabIndex = 0;
            this.txtCashSum.Text = "0,00";
            this.txtCashSum.TextAlign = HorizontalAlignment.Right;
            this.txtCashSum.Value = new decimal(new int[] { 0, 0, 0, 131072 });
            this.txtCashSum.TextChanged += new EventHandler(this.txtCashSum_TextChanged);
            // 
            // lblChange
            // 
            this.lblChange.AutoSize = true;
            this.lblChange.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblChange.Location = new Point(414, 9);
            this.lblChange.Name = "lblChange";
            this.lblChange.Size = new Size(64, 19);
            this.lblChange.TabIndex = 5;
            this.lblChange.Text = "Сдача:";
            // 
            // lblSum
            // 
            this.lblSum.AutoSize = true;
            this.lblSum.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblSum.Location = new Point(4, 9);
            this.lblSum.Name = "lblSum";
            this.lblSum.Size = new Size(139, 19);
            this.lblSum.TabIndex = 6;
            this.lblSum.Text = "Сумма к оплате:";
            // 
            // txtChange
            // 
            this.txtChange.BackColor = SystemColors.Window;
            this.txtChange.Font = new Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.txtChange.ForeColor = Color.Red;
            this.txtChange.Location = new Point(418, 31);
            this.txtChange.Name = "txtChange";
            this.txtChange.ReadOnly = true;
            this.txtChange.Size = new Size(193, 44);
            this.txtChange.TabIndex = 3;
            this.txtChange.TabStop = false;
            this.txtChange.TextAlign = HorizontalAlignment.Right;
            // 
            // txtSum
            // 
            this.txtSum.BackColor = SystemColors.Window;
            this.txtSum.Font = new Font("Arial", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.txtSum.ForeColor = Color.Blue;
            this.txtSum.Location = new Point(8, 31);
            this.txtSum.Name = "txtSum";
            this.txtSum.ReadOnly = true;
            this.txtSum.Size = new Size(193, 44);
            this.txtSum.TabIndex = 4;
            this.txtSum.TabStop = false;
            this.txtSum.TextAlign = HorizontalAlignment.Right;
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new Point(203, 9);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new Size(94, 19);
            this.armLabel1.TabIndex = 5;
            this.armLabel1.Text = "Получено:";
            // 
            // FrmCashSumAp
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(620, 125);
            this.Controls.Add(this.armLabel1);
            this.Controls.Add(this.lblChange);
            this.Controls.Add(this.lblSum);
            this.Controls.Add(this.txtChange);
            this.Controls.Add(this.txtSum);
            this.Controls.Add(this.txtCashSum);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCashSumAp";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Оплата чека";
            this.Load += new EventHandler(this.FrmCashSumAp_Load);
            this.Controls.SetChildIndex(this.txtCashSum, 0);
            this.Controls.SetChildIndex(this.txtSum, 0);
            this.Controls.SetChildIndex(this.txtChange, 0);
            this.Controls.SetChildIndex(this.lblSum, 0);
            this.Controls.SetChildIndex(this.lblChange, 0);
            this.Controls.SetChildIndex(this.armLabel1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
