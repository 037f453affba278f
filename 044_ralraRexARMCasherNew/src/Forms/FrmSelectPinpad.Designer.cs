namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmSelectPinpad
    {
        private System.ComponentModel.IContainer components;
        private ralraRex.ARMCommon.Controls.ARMButton btnOk;
        private ralraRex.ARMCommon.Controls.ARMButton btnCancel;
        private System.Windows.Forms.RadioButton rbtnMKB;
        private System.Windows.Forms.RadioButton rbtnSber;
        private System.Windows.Forms.RadioButton rbtnIngenico;
        private System.Windows.Forms.RadioButton radioButtonCreditEuropeBank;
        private System.Windows.Forms.RadioButton radioButtonSberQR;
        private System.Windows.Forms.Label labelHotKeySber;
        private System.Windows.Forms.Label labelHotKeySberQR;
        private System.Windows.Forms.Label labelHotKeyCredit;
        private System.Windows.Forms.Label labelHotKeyIngenico;
        private System.Windows.Forms.Label labelHotKeyMKB;
        private System.Windows.Forms.Label labelHotKeySberGiveLife;
        private System.Windows.Forms.RadioButton rbSberGiveLife;
        private System.Windows.Forms.RadioButton radioButtonInternetOrder;
        private System.Windows.Forms.Label labelHotKeySberQRMobile;
        private System.Windows.Forms.RadioButton radioButtonSberQRMobile;
        private System.Windows.Forms.RadioButton radioButtonTaltaTo;
        private System.Windows.Forms.Label labelHotKeyTaltaTo;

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
            this.rbtnMKB = new System.Windows.Forms.RadioButton();
            this.rbtnSber = new System.Windows.Forms.RadioButton();
            this.btnOk = new ralraRex.ARMCommon.Controls.ARMButton();
            this.btnCancel = new ralraRex.ARMCommon.Controls.ARMButton();
            this.rbtnIngenico = new System.Windows.Forms.RadioButton();
            this.radioButtonCreditEuropeBank = new System.Windows.Forms.RadioButton();
            this.radioButtonSberQR = new System.Windows.Forms.RadioButton();
            this.radioButtonInternetOrder = new System.Windows.Forms.RadioButton();
            this.labelHotKeySber = new System.Windows.Forms.Label();
            this.labelHotKeySberQR = new System.Windows.Forms.Label();
            this.labelHotKeyCredit = new System.Windows.Forms.Label();
            this.labelHotKeyIngenico = new System.Windows.Forms.Label();
            this.labelHotKeyMKB = new System.Windows.Forms.Label();
            this.labelHotKeySberGiveLife = new System.Windows.Forms.Label();
            this.rbSberGiveLife = new System.Windows.Forms.RadioButton();
            this.labelHotKeySberQRMobile = new System.Windows.Forms.Label();
            this.radioButtonSberQRMobile = new System.Windows.Forms.RadioButton();
            this.radioButtonTaltaTo = new System.Windows.Forms.RadioButton();
            this.labelHotKeyTaltaTo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbtnMKB
            // 
            this.rbtnMKB.AutoSize = true;
            this.rbtnMKB.Location = new System.Drawing.Point(12, 35);
            this.rbtnMKB.Name = "rbtnMKB";
            this.rbtnMKB.Size = new System.Drawing.Size(48, 17);
            this.rbtnMKB.TabIndex = 5;
            this.rbtnMKB.Text = "МКБ";
            this.rbtnMKB.UseVisualStyleBackColor = true;
            // 
            // rbtnSber
            // 
            this.rbtnSber.AutoSize = true;
            this.rbtnSber.Checked = true;
            this.rbtnSber.Location = new System.Drawing.Point(12, 12);
            this.rbtnSber.Name = "rbtnSber";
            this.rbtnSber.Size = new System.Drawing.Size(74, 17);
            this.rbtnSber.TabIndex = 4;
            this.rbtnSber.TabStop = true;
            this.rbtnSber.Text = "Сбербанк";
            this.rbtnSber.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOk.Location = new System.Drawing.Point(17, 216);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(78, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "ОК";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancel.Location = new System.Drawing.Point(96, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // rbtnIngenico
            // 
            this.rbtnIngenico.AutoSize = true;
            this.rbtnIngenico.Location = new System.Drawing.Point(12, 56);
            this.rbtnIngenico.Name = "rbtnIngenico";
            this.rbtnIngenico.Size = new System.Drawing.Size(84, 17);
            this.rbtnIngenico.TabIndex = 6;
            this.rbtnIngenico.Text = "Финсервис";
            this.rbtnIngenico.UseVisualStyleBackColor = true;
            // 
            // radioButtonCreditEuropeBank
            // 
            this.radioButtonCreditEuropeBank.AutoSize = true;
            this.radioButtonCreditEuropeBank.Location = new System.Drawing.Point(12, 79);
            this.radioButtonCreditEuropeBank.Name = "radioButtonCreditEuropeBank";
            this.radioButtonCreditEuropeBank.Size = new System.Drawing.Size(123, 17);
            this.radioButtonCreditEuropeBank.TabIndex = 7;
            this.radioButtonCreditEuropeBank.Text = "КредитЕвропаБанк";
            this.radioButtonCreditEuropeBank.UseVisualStyleBackColor = true;
            // 
            // radioButtonSberQR
            // 
            this.radioButtonSberQR.AutoSize = true;
            this.radioButtonSberQR.Location = new System.Drawing.Point(12, 126);
            this.radioButtonSberQR.Name = "radioButtonSberQR";
            this.radioButtonSberQR.Size = new System.Drawing.Size(93, 17);
            this.radioButtonSberQR.TabIndex = 8;
            this.radioButtonSberQR.Text = "Сбербанк QR";
            this.radioButtonSberQR.UseVisualStyleBackColor = true;
            // 
            // radioButtonInternetOrder
            // 
            this.radioButtonInternetOrder.AutoSize = true;
            this.radioButtonInternetOrder.Location = new System.Drawing.Point(12, 102);
            this.radioButtonInternetOrder.Name = "radioButtonInternetOrder";
            this.radioButtonInternetOrder.Size = new System.Drawing.Size(107, 17);
            this.radioButtonInternetOrder.TabIndex = 8;
            this.radioButtonInternetOrder.TabStop = true;
            this.radioButtonInternetOrder.Text = "Интернет Заказ";
            this.radioButtonInternetOrder.UseVisualStyleBackColor = true;
            // 
            // labelHotKeySber
            // 
            this.labelHotKeySber.AutoSize = true;
            this.labelHotKeySber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHotKeySber.Location = new System.Drawing.Point(141, 14);
            this.labelHotKeySber.Name = "labelHotKeySber";
            this.labelHotKeySber.Size = new System.Drawing.Size(29, 13);
            this.labelHotKeySber.TabIndex = 10;
            this.labelHotKeySber.Text = "(F9)";
            // 
            // labelHotKeySberQR
            // 
            this.labelHotKeySberQR.AutoSize = true;
            this.labelHotKeySberQR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHotKeySberQR.Location = new System.Drawing.Point(141, 128);
            this.labelHotKeySberQR.Name = "labelHotKeySberQR";
            this.labelHotKeySberQR.Size = new System.Drawing.Size(29, 13);
            this.labelHotKeySberQR.TabIndex = 11;
            this.labelHotKeySberQR.Text = "(F1)";
            // 
            // labelHotKeyCredit
            // 
            this.labelHotKeyCredit.AutoSize = true;
            this.labelHotKeyCredit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHotKeyCredit.Location = new System.Drawing.Point(141, 81);
            this.labelHotKeyCredit.Name = "labelHotKeyCredit";
            this.labelHotKeyCredit.Size = new System.Drawing.Size(29, 13);
            this.labelHotKeyCredit.TabIndex = 12;
            this.labelHotKeyCredit.Text = "(F2)";
            // 
            // labelHotKeyIngenico
            // 
            this.labelHotKeyIngenico.AutoSize = true;
            this.labelHotKeyIngenico.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHotKeyIngenico.Location = new System.Drawing.Point(141, 58);
            this.labelHotKeyIngenico.Name = "labelHotKeyIngenico";
            this.labelHotKeyIngenico.Size = new System.Drawing.Size(29, 13);
            this.labelHotKeyIngenico.TabIndex = 13;
            this.labelHotKeyIngenico.Text = "(F3)";
            // 
            // labelHotKeyMKB
            // 
            this.labelHotKeyMKB.AutoSize = true;
            this.labelHotKeyMKB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHotKeyMKB.Location = new System.Drawing.Point(141, 37);
            this.labelHotKeyMKB.Name = "labelHotKeyMKB";
            this.labelHotKeyMKB.Size = new System.Drawing.Size(29, 13);
            this.labelHotKeyMKB.TabIndex = 14;
            this.labelHotKeyMKB.Text = "(F4)";
            // 
            // labelHotKeySberGiveLife
            // 
            this.labelHotKeySberGiveLife.AutoSize = true;
            this.labelHotKeySberGiveLife.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHotKeySberGiveLife.Location = new System.Drawing.Point(141, 149);
            this.labelHotKeySberGiveLife.Name = "labelHotKeySberGiveLife";
            this.labelHotKeySberGiveLife.Size = new System.Drawing.Size(36, 13);
            this.labelHotKeySberGiveLife.TabIndex = 16;
            this.labelHotKeySberGiveLife.Text = "(F11)";
            this.labelHotKeySberGiveLife.Visible = false;
            // 
            // rbSberGiveLife
            // 
            this.rbSberGiveLife.AutoSize = true;
            this.rbSberGiveLife.Location = new System.Drawing.Point(12, 147);
            this.rbSberGiveLife.Name = "rbSberGiveLife";
            this.rbSberGiveLife.Size = new System.Drawing.Size(101, 17);
            this.rbSberGiveLife.TabIndex = 15;
            this.rbSberGiveLife.Text = "Подари Жизнь";
            this.rbSberGiveLife.UseVisualStyleBackColor = true;
            this.rbSberGiveLife.Visible = false;
            // 
            // labelHotKeySberQRMobile
            // 
            this.labelHotKeySberQRMobile.AutoSize = true;
            this.labelHotKeySberQRMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHotKeySberQRMobile.Location = new System.Drawing.Point(141, 170);
            this.labelHotKeySberQRMobile.Name = "labelHotKeySberQRMobile";
            this.labelHotKeySberQRMobile.Size = new System.Drawing.Size(29, 13);
            this.labelHotKeySberQRMobile.TabIndex = 18;
            this.labelHotKeySberQRMobile.Text = "(F5)";
            // 
            // radioButtonSberQRMobile
            // 
            this.radioButtonSberQRMobile.AutoSize = true;
            this.radioButtonSberQRMobile.Location = new System.Drawing.Point(12, 170);
            this.radioButtonSberQRMobile.Name = "radioButtonSberQRMobile";
            this.radioButtonSberQRMobile.Size = new System.Drawing.Size(127, 17);
            this.radioButtonSberQRMobile.TabIndex = 17;
            this.radioButtonSberQRMobile.Text = "Сбербанк QR Mobile";
            this.radioButtonSberQRMobile.UseVisualStyleBackColor = true;
            // 
            // radioButtonTaltaTo
            // 
            this.radioButtonTaltaTo.AutoSize = true;
            this.radioButtonTaltaTo.Location = new System.Drawing.Point(12, 191);
            this.radioButtonTaltaTo.Name = "radioButtonTaltaTo";
            this.radioButtonTaltaTo.Size = new System.Drawing.Size(83, 17);
            this.radioButtonTaltaTo.TabIndex = 19;
            this.radioButtonTaltaTo.Text = "АльфаБанк";
            this.radioButtonTaltaTo.UseVisualStyleBackColor = true;
            // 
            // labelHotKeyTaltaTo
            // 
            this.labelHotKeyTaltaTo.AutoSize = true;
            this.labelHotKeyTaltaTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHotKeyTaltaTo.Location = new System.Drawing.Point(141, 193);
            this.labelHotKeyTaltaTo.Name = "labelHotKeyTaltaTo";
            this.labelHotKeyTaltaTo.Size = new System.Drawing.Size(29, 13);
            this.labelHotKeyTaltaTo.TabIndex = 20;
            this.labelHotKeyTaltaTo.Text = "(F6)";
            // 
            // FrmSelectPinpad
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(188, 241);
            this.ControlBox = false;
            this.Controls.Add(this.labelHotKeyTaltaTo);
            this.Controls.Add(this.radioButtonTaltaTo);
            this.Controls.Add(this.labelHotKeySberQRMobile);
            this.Controls.Add(this.radioButtonSberQRMobile);
            this.Controls.Add(this.labelHotKeySberGiveLife);
            this.Controls.Add(this.rbSberGiveLife);
            this.Controls.Add(this.labelHotKeyMKB);
            this.Controls.Add(this.labelHotKeyIngenico);
            this.Controls.Add(this.labelHotKeyCredit);
            this.Controls.Add(this.labelHotKeySberQR);
            this.Controls.Add(this.labelHotKeySber);
            this.Controls.Add(this.radioButtonSberQR);
            this.Controls.Add(this.radioButtonInternetOrder);
            this.Controls.Add(this.radioButtonCreditEuropeBank);
            this.Controls.Add(this.rbtnIngenico);
            this.Controls.Add(this.rbtnMKB);
            this.Controls.Add(this.rbtnSber);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "FrmSelectPinpad";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Выберите пинпад";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
