namespace ralraRex.ARMCasherNew
{
    partial class FrmAddCardPayment
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAddCardPayment));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.gpbPayment = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.cmbPaymentCardType = new System.Windows.Forms.ComboBox();
            this.txtCardNumber = new System.Windows.Forms.TextBox();
            this.txtSum = new ralraRex.ARMCasher.Controls.NumericTextBox();
            this.armLabel3 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.armLabel2 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.btnClear = new ralraRex.ARMCommon.Controls.ARMButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.gpbPayment.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // gpbPayment
            // 
            this.gpbPayment.Controls.Add(this.btnClear);
            this.gpbPayment.Controls.Add(this.cmbPaymentCardType);
            this.gpbPayment.Controls.Add(this.txtCardNumber);
            this.gpbPayment.Controls.Add(this.txtSum);
            this.gpbPayment.Controls.Add(this.armLabel3);
            this.gpbPayment.Controls.Add(this.armLabel2);
            this.gpbPayment.Controls.Add(this.armLabel1);
            this.gpbPayment.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gpbPayment.Location = new System.Drawing.Point(4, 0);
            this.gpbPayment.Name = "gpbPayment";
            this.gpbPayment.Size = new System.Drawing.Size(393, 112);
            this.gpbPayment.TabIndex = 0;
            this.gpbPayment.TabStop = false;
            this.gpbPayment.Text = "Номер карты и сумма платежа";
            // 
            // cmbPaymentCardType
            // 
            this.cmbPaymentCardType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbPaymentCardType.FormattingEnabled = true;
            this.cmbPaymentCardType.Location = new System.Drawing.Point(199, 35);
            this.cmbPaymentCardType.Name = "cmbPaymentCardType";
            this.cmbPaymentCardType.Size = new System.Drawing.Size(155, 24);
            this.cmbPaymentCardType.TabIndex = 7;
            // 
            // txtCardNumber
            // 
            this.txtCardNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtCardNumber.Location = new System.Drawing.Point(9, 35);
            this.txtCardNumber.Name = "txtCardNumber";
            this.txtCardNumber.Size = new System.Drawing.Size(156, 22);
            this.txtCardNumber.TabIndex = 0;
            this.txtCardNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCardNumber.TextChanged += new System.EventHandler(this.txtCardNumber_TextChanged);
            // 
            // txtSum
            // 
            this.txtSum.DecimalDigitCount = 2;
            this.txtSum.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSum.Location = new System.Drawing.Point(9, 79);
            this.txtSum.Name = "txtSum";
            this.txtSum.NumericDigitCount = 10;
            this.txtSum.Size = new System.Drawing.Size(156, 22);
            this.txtSum.TabIndex = 1;
            this.txtSum.Text = "0,00";
            this.txtSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.txtSum.OnValueChanged += new System.EventHandler(this.txtSum_OnValueChanged);
            this.txtSum.TextChanged += new System.EventHandler(this.txtSum_TextChanged);
            // 
            // armLabel3
            // 
            this.armLabel3.AutoSize = true;
            this.armLabel3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel3.Location = new System.Drawing.Point(6, 60);
            this.armLabel3.Name = "armLabel3";
            this.armLabel3.Size = new System.Drawing.Size(114, 16);
            this.armLabel3.TabIndex = 8;
            this.armLabel3.Text = "Сумма платежа:";
            // 
            // armLabel2
            // 
            this.armLabel2.AutoSize = true;
            this.armLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel2.Location = new System.Drawing.Point(196, 16);
            this.armLabel2.Name = "armLabel2";
            this.armLabel2.Size = new System.Drawing.Size(80, 16);
            this.armLabel2.TabIndex = 8;
            this.armLabel2.Text = "Тип карты:";
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(6, 18);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(98, 16);
            this.armLabel1.TabIndex = 8;
            this.armLabel1.Text = "Номер карты:";
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnClear.Location = new System.Drawing.Point(357, 35);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(30, 24);
            this.btnClear.TabIndex = 9;
            this.btnClear.Text = "X";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // FrmAddCardPayment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 117);
            this.Controls.Add(this.gpbPayment);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAddCardPayment";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Добавление платежа";
            this.Load += new System.EventHandler(this.FrmAddCardPayment_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.gpbPayment.ResumeLayout(false);
            this.gpbPayment.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider;
        private ralraRex.ARMCommon.Controls.ARMGroupBox gpbPayment;
        private System.Windows.Forms.TextBox txtCardNumber;
        private ralraRex.ARMCasher.Controls.NumericTextBox txtSum;
        private System.Windows.Forms.ComboBox cmbPaymentCardType;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel1;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel3;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel2;
        private ralraRex.ARMCommon.Controls.ARMButton btnClear;
    }
}
