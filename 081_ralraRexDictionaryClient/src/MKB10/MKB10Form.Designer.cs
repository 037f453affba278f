namespace ralraRex.Dictionary.Client.MKB10
{
    partial class MKB10Form
    {
        private void InitializeComponent()
        {
            this.lblCode = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(12, 15);
            this.lblCode.Name = "lblCode";
            this.lblCode.Text = "Код:";
            this.tbCode.Location = new System.Drawing.Point(110, 12);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(120, 20);
            this.tbCode.TabIndex = 1;
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 41);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Наименование:";
            this.tbName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbName.Location = new System.Drawing.Point(110, 38);
            this.tbName.Multiline = true;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(500, 60);
            this.tbName.TabIndex = 2;
            this.ClientSize = new System.Drawing.Size(622, 140);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbName);
            this.Name = "MKB10Form";
            this.Text = "МКБ-10";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbName;
    }
}
