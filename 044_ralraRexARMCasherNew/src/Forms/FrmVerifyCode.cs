/*
 * A modal dialog that checks a confirmation code typed by the user against the code given by the
 * caller, and names the phone number it was sent to. The constructor stores the expected code,
 * replaces the designer's placeholder message and puts focus on the text box. Both the button and
 * the Enter key run the same comparison. A match sets DialogResult to OK, which closes a dialog
 * shown with ShowDialog. A mismatch shows an error box and leaves the dialog open. Escape sets
 * DialogResult to Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Форма для ввода кода подтверждения
    /// </summary>
    public class FrmVerifyCode : BaseFocusedForm
    {
        /// <summary>
        /// Код, отправленный клиенту
        /// </summary>
        private string _sentCode;

        private System.ComponentModel.IContainer components;
        private ralraRex.ARMCommon.Controls.ARMLabel lbMsg;
        private ralraRex.ARMCommon.Controls.ARMTextBox tbCode;
        private ralraRex.ARMCommon.Controls.ARMButton btnOk;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="sentCode">Код</param>
        /// <param name="phoneNumber">Номер телефона</param>
        public FrmVerifyCode(string sentCode, string phoneNumber)
        {
            InitializeComponent();
            _sentCode = sentCode;
            lbMsg.Text = string.Format("На номер {0} выслан код подтверждения. Пожалуйста, введите код, полученный клиентом.", phoneNumber);
            btnOk.Click += Ok_Click;
            SetFocusedControl(tbCode);
        }
        /// <summary>
        /// Обработка нажатия кнопок
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter runs the same check as the button, and base.ProcessCmdKey is still called
            // afterwards, so the key is passed on as usual.
            if (keyData == Keys.Return)
            {
                Ok_Click(this, EventArgs.Empty);
            }
            else if (keyData == Keys.Escape)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Нажатие кнопки проверки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        private void Ok_Click(object sender, EventArgs evt)
        {
            // The comparison is exact and case-sensitive with no trimming: with a sent code of
            // 1234, the input "1234 " fails.
            if (_sentCode == tbCode.Text)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                // DialogResult is left unchanged here, so the user can correct the code and try
                // again.
                MessageBox.Show("Введённый и отправленный коды не совпадают!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Private Designer code
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            lbMsg = new ralraRex.ARMCommon.Controls.ARMLabel();
            tbCode = new ralraRex.ARMCommon.Controls.ARMTextBox();
            btnOk = new ralraRex.ARMCommon.Controls.ARMButton();
            this.SuspendLayout();
            //
            //lbMsg
            //
            lbMsg.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            lbMsg.Location = new Point(12, 9);
            lbMsg.Name = "lbMsg";
            lbMsg.Size = new Size(412, 42);
            lbMsg.TabIndex = 1;
            lbMsg.Text = "На номер +7 XXX XXX XX XX выслан код подтверждения. Пожалуйста, введите код, полученный клиентом.";
            //
            //tbCode
            //
            tbCode.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            tbCode.Location = new Point(15, 54);
            tbCode.Name = "tbCode";
            tbCode.Size = new Size(135, 22);
            tbCode.TabIndex = 2;
            //
            //btnOk
            //
            btnOk.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            btnOk.Location = new Point(165, 54);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(97, 23);
            btnOk.TabIndex = 3;
            btnOk.Text = "Проверить";
            btnOk.UseVisualStyleBackColor = true;
            //
            //FrmVerifyCode
            //
            AutoScaleDimensions = new SizeF(6.0F, 13.0F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(436, 123);
            Controls.Add(btnOk);
            Controls.Add(tbCode);
            Controls.Add(lbMsg);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmVerifyCode";
            Text = "Проверка кода подтверждения";
            Controls.SetChildIndex(lbMsg, 0);
            Controls.SetChildIndex(tbCode, 0);
            Controls.SetChildIndex(btnOk, 0);
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
