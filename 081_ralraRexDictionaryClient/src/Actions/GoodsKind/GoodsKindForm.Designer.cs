namespace ralraRex.Dictionary.Client.Actions.GoodsKind
{
    partial class GoodsKindForm
    {
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.panelButtons.Location = new System.Drawing.Point(0, 42);
            this.panelButtons.Size = new System.Drawing.Size(420, 36);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Наименование:";
            this.tbName.Location = new System.Drawing.Point(130, 12);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(275, 20);
            this.tbName.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 78);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbName);
            this.Name = "GoodsKindForm";
            this.Text = "Вид товара";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbName;
    }
}
