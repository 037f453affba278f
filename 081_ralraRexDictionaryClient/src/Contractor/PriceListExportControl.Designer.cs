namespace ralraRex.Dictionary.Client.Contractor
{
    partial class PriceListExportControl
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbAccessPoint = new System.Windows.Forms.ComboBox();
            this.lbLists = new System.Windows.Forms.CheckedListBox();
            this.cmbFormat = new System.Windows.Forms.ComboBox();
            this.lblLists = new System.Windows.Forms.Label();
            this.lblAccessPoint = new System.Windows.Forms.Label();
            this.lblFormat = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbAccessPoint
            // 
            this.cmbAccessPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAccessPoint.DisplayMember = "Name";
            this.cmbAccessPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAccessPoint.FormattingEnabled = true;
            this.cmbAccessPoint.Location = new System.Drawing.Point(114, 43);
            this.cmbAccessPoint.Name = "cmbAccessPoint";
            this.cmbAccessPoint.Size = new System.Drawing.Size(448, 21);
            this.cmbAccessPoint.TabIndex = 12;
            this.cmbAccessPoint.ValueMember = "MNEMOCODE";
            // 
            // lbLists
            // 
            this.lbLists.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbLists.FormattingEnabled = true;
            this.lbLists.Location = new System.Drawing.Point(20, 89);
            this.lbLists.Name = "lbLists";
            this.lbLists.Size = new System.Drawing.Size(542, 199);
            this.lbLists.TabIndex = 11;
            // 
            // cmbFormat
            // 
            this.cmbFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormat.FormattingEnabled = true;
            this.cmbFormat.Location = new System.Drawing.Point(114, 16);
            this.cmbFormat.Name = "cmbFormat";
            this.cmbFormat.Size = new System.Drawing.Size(448, 21);
            this.cmbFormat.TabIndex = 8;
            // 
            // lblLists
            // 
            this.lblLists.AutoSize = true;
            this.lblLists.Location = new System.Drawing.Point(17, 73);
            this.lblLists.Name = "lblLists";
            this.lblLists.Size = new System.Drawing.Size(166, 13);
            this.lblLists.TabIndex = 10;
            this.lblLists.Text = "Прайс-листы аптечного склада";
            // 
            // lblAccessPoint
            // 
            this.lblAccessPoint.AutoSize = true;
            this.lblAccessPoint.Location = new System.Drawing.Point(17, 46);
            this.lblAccessPoint.Name = "lblAccessPoint";
            this.lblAccessPoint.Size = new System.Drawing.Size(83, 13);
            this.lblAccessPoint.TabIndex = 9;
            this.lblAccessPoint.Text = "Точка доступа:";
            // 
            // lblFormat
            // 
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new System.Drawing.Point(17, 19);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(52, 13);
            this.lblFormat.TabIndex = 7;
            this.lblFormat.Text = "Формат:";
            // 
            // PriceListExportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbAccessPoint);
            this.Controls.Add(this.lbLists);
            this.Controls.Add(this.cmbFormat);
            this.Controls.Add(this.lblLists);
            this.Controls.Add(this.lblAccessPoint);
            this.Controls.Add(this.lblFormat);
            this.Name = "PriceListExportControl";
            this.Size = new System.Drawing.Size(578, 304);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbAccessPoint;
        private System.Windows.Forms.CheckedListBox lbLists;
        private System.Windows.Forms.ComboBox cmbFormat;
        private System.Windows.Forms.Label lblLists;
        private System.Windows.Forms.Label lblAccessPoint;
        private System.Windows.Forms.Label lblFormat;
    }
}
