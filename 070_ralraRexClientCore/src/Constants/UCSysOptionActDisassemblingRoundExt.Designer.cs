namespace ralraRex.Client.Core.Constants
{
    partial class UCSysOptionActDisassemblingRoundExt
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Получает или устанавливает значение, указывающее, используется ли правило округления для розничной цены
        /// </summary>
        public bool IsUseRoundSalePrice
        {
            get { return cbRoundSalePrice.Checked; }
            set { cbRoundSalePrice.Checked = value; }
        }

        /// <summary>
        /// Метод округления розничной цены при разукомплектации
        /// </summary>
        public string TextRoundSalePrice
        {
            get { return editRoundSalePrice.Text; }
            set { editRoundSalePrice.Text = value; }
        }

        /// <summary>
        /// Получает или устанавливает значение, указывающее, используется ли правило округления для оптовой цены
        /// </summary>
        public bool IsUseRoundSupplierPrice
        {
            get { return cbRoundSupplierPrice.Checked; }
            set { cbRoundSupplierPrice.Checked = value; }
        }

        /// <summary>
        /// Метод округления оптовой цены при разукомплектации
        /// </summary>
        public string TextRoundSupplierPrice
        {
            get { return editRoundSupplierPrice.Text; }
            set { editRoundSupplierPrice.Text = value; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbRoundSalePrice = new System.Windows.Forms.CheckBox();
            this.cbRoundSupplierPrice = new System.Windows.Forms.CheckBox();
            this.editRoundSalePrice = new System.Windows.Forms.ComboBox();
            this.editRoundSupplierPrice = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbRoundSalePrice
            // 
            this.cbRoundSalePrice.AutoSize = true;
            this.cbRoundSalePrice.Location = new System.Drawing.Point(14, 24);
            this.cbRoundSalePrice.Name = "cbRoundSalePrice";
            this.cbRoundSalePrice.Size = new System.Drawing.Size(107, 17);
            this.cbRoundSalePrice.TabIndex = 0;
            this.cbRoundSalePrice.Text = "Розничная цена";
            this.cbRoundSalePrice.UseVisualStyleBackColor = true;
            this.cbRoundSalePrice.CheckedChanged += new System.EventHandler(this.cbRoundSalePrice_CheckedChanged);
            // 
            // cbRoundSupplierPrice
            // 
            this.cbRoundSupplierPrice.AutoSize = true;
            this.cbRoundSupplierPrice.Location = new System.Drawing.Point(14, 59);
            this.cbRoundSupplierPrice.Name = "cbRoundSupplierPrice";
            this.cbRoundSupplierPrice.Size = new System.Drawing.Size(96, 17);
            this.cbRoundSupplierPrice.TabIndex = 1;
            this.cbRoundSupplierPrice.Text = "Оптовая цена";
            this.cbRoundSupplierPrice.UseVisualStyleBackColor = true;
            this.cbRoundSupplierPrice.CheckedChanged += new System.EventHandler(this.cbRoundSalePrice_CheckedChanged);
            // 
            // editRoundSalePrice
            // 
            this.editRoundSalePrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.editRoundSalePrice.FormattingEnabled = true;
            this.editRoundSalePrice.Items.AddRange(new object[] {
            "Округление обычное",
            "Округление до 5 копеек",
            "Округление до 10 копеек",
            "Округление до 50 копеек",
            "Округление до целого",
            "Округление до 10 рублей",
            "Округление до 100 рублей"});
            this.editRoundSalePrice.Location = new System.Drawing.Point(126, 22);
            this.editRoundSalePrice.Name = "editRoundSalePrice";
            this.editRoundSalePrice.Size = new System.Drawing.Size(341, 21);
            this.editRoundSalePrice.TabIndex = 2;
            // 
            // editRoundSupplierPrice
            // 
            this.editRoundSupplierPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.editRoundSupplierPrice.FormattingEnabled = true;
            this.editRoundSupplierPrice.Items.AddRange(new object[] {
            "Округление обычное",
            "Округление до 5 копеек",
            "Округление до 10 копеек",
            "Округление до 50 копеек",
            "Округление до целого",
            "Округление до 10 рублей",
            "Округление до 100 рублей"});
            this.editRoundSupplierPrice.Location = new System.Drawing.Point(126, 57);
            this.editRoundSupplierPrice.Name = "editRoundSupplierPrice";
            this.editRoundSupplierPrice.Size = new System.Drawing.Size(341, 21);
            this.editRoundSupplierPrice.TabIndex = 3;
            // 
            // UCSysOptionActDisassemblingRoundExt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editRoundSupplierPrice);
            this.Controls.Add(this.editRoundSalePrice);
            this.Controls.Add(this.cbRoundSupplierPrice);
            this.Controls.Add(this.cbRoundSalePrice);
            this.Name = "UCSysOptionActDisassemblingRoundExt";
            this.Size = new System.Drawing.Size(492, 97);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbRoundSalePrice;
        private System.Windows.Forms.CheckBox cbRoundSupplierPrice;
        private System.Windows.Forms.ComboBox editRoundSalePrice;
        private System.Windows.Forms.ComboBox editRoundSupplierPrice;
    }
}
