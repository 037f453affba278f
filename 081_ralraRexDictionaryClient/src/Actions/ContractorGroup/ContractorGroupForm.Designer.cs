namespace ralraRex.Dictionary.Client.Actions.ContractorGroup
{
    partial class ContractorGroupForm
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.panelButtons.Location = new System.Drawing.Point(0, 68);
            this.panelButtons.Size = new System.Drawing.Size(420, 36);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Наименование:";
            this.tbName.Location = new System.Drawing.Point(130, 12);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(275, 20);
            this.tbName.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Описание:";
            this.tbDescription.Location = new System.Drawing.Point(130, 38);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(275, 20);
            this.tbDescription.TabIndex = 2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 104);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbDescription);
            this.Name = "ContractorGroupForm";
            this.Text = "Группа контрагентов";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbDescription;
    }
}
