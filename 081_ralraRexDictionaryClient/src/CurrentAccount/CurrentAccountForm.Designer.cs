namespace ralraRex.Dictionary.Client.CurrentAccount
{
    partial class CurrentAccountForm
    {
        private void InitializeComponent()
        {
            this.lblAccount = new System.Windows.Forms.Label();
            this.tbAccount = new System.Windows.Forms.TextBox();
            this.lblCorrAccount = new System.Windows.Forms.Label();
            this.tbCorrAccount = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblAccount.AutoSize = true;
            this.lblAccount.Location = new System.Drawing.Point(12, 15);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Text = "Расчётный счёт:";
            this.tbAccount.Location = new System.Drawing.Point(150, 12);
            this.tbAccount.Name = "tbAccount";
            this.tbAccount.Size = new System.Drawing.Size(200, 20);
            this.tbAccount.TabIndex = 1;
            this.lblCorrAccount.AutoSize = true;
            this.lblCorrAccount.Location = new System.Drawing.Point(12, 41);
            this.lblCorrAccount.Name = "lblCorrAccount";
            this.lblCorrAccount.Text = "Корр. счёт:";
            this.tbCorrAccount.Location = new System.Drawing.Point(150, 38);
            this.tbCorrAccount.Name = "tbCorrAccount";
            this.tbCorrAccount.Size = new System.Drawing.Size(200, 20);
            this.tbCorrAccount.TabIndex = 2;
            this.ClientSize = new System.Drawing.Size(622, 100);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.tbAccount);
            this.Controls.Add(this.lblCorrAccount);
            this.Controls.Add(this.tbCorrAccount);
            this.Name = "CurrentAccountForm";
            this.Text = "Расчётный счёт";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.TextBox tbAccount;
        private System.Windows.Forms.Label lblCorrAccount;
        private System.Windows.Forms.TextBox tbCorrAccount;
    }
}
