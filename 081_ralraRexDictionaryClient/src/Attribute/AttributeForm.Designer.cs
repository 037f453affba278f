namespace ralraRex.Dictionary.Client.Attribute
{
    partial class AttributeForm
    {
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lblSequence = new System.Windows.Forms.Label();
            this.neSequence = new System.Windows.Forms.NumericUpDown();
            this.lblItems = new System.Windows.Forms.Label();
            this.tbItems = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.neSequence)).BeginInit();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Наименование:";
            this.tbName.Location = new System.Drawing.Point(130, 12);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(480, 20);
            this.tbName.TabIndex = 1;
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(12, 41);
            this.lblType.Name = "lblType";
            this.lblType.Text = "Тип значения:";
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.Location = new System.Drawing.Point(130, 38);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(200, 21);
            this.cbType.TabIndex = 2;
            this.lblSequence.AutoSize = true;
            this.lblSequence.Location = new System.Drawing.Point(12, 68);
            this.lblSequence.Name = "lblSequence";
            this.lblSequence.Text = "Порядок:";
            this.neSequence.Location = new System.Drawing.Point(130, 65);
            this.neSequence.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.neSequence.Name = "neSequence";
            this.neSequence.Size = new System.Drawing.Size(80, 20);
            this.neSequence.TabIndex = 3;
            this.lblItems.AutoSize = true;
            this.lblItems.Location = new System.Drawing.Point(12, 94);
            this.lblItems.Name = "lblItems";
            this.lblItems.Text = "Перечисления:";
            this.tbItems.Location = new System.Drawing.Point(130, 91);
            this.tbItems.Multiline = true;
            this.tbItems.Name = "tbItems";
            this.tbItems.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbItems.Size = new System.Drawing.Size(480, 200);
            this.tbItems.TabIndex = 4;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lblSequence);
            this.Controls.Add(this.neSequence);
            this.Controls.Add(this.lblItems);
            this.Controls.Add(this.tbItems);
            this.Name = "AttributeForm";
            this.Text = "Дополнительное свойство";
            ((System.ComponentModel.ISupportInitialize)(this.neSequence)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lblSequence;
        private System.Windows.Forms.NumericUpDown neSequence;
        private System.Windows.Forms.Label lblItems;
        private System.Windows.Forms.TextBox tbItems;
    }
}
