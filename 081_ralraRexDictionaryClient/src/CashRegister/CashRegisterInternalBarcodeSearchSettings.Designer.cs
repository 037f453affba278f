namespace ralraRex.Dictionary.Client.CashRegister
{
    partial class CashRegisterInternalBarcodeSearchSettings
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.isSearchByInternalBarcodeOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.isConfirmChooseByBarcodeCheckBox = new System.Windows.Forms.CheckBox();
            this.selectionModeComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // isSearchByInternalBarcodeOnlyCheckBox
            // 
            this.isSearchByInternalBarcodeOnlyCheckBox.AutoSize = true;
            this.isSearchByInternalBarcodeOnlyCheckBox.Location = new System.Drawing.Point(3, 3);
            this.isSearchByInternalBarcodeOnlyCheckBox.Name = "isSearchByInternalBarcodeOnlyCheckBox";
            this.isSearchByInternalBarcodeOnlyCheckBox.Size = new System.Drawing.Size(77, 17);
            this.isSearchByInternalBarcodeOnlyCheckBox.TabIndex = 55;
            this.isSearchByInternalBarcodeOnlyCheckBox.Text = "Вкл/Выкл";
            this.isSearchByInternalBarcodeOnlyCheckBox.UseVisualStyleBackColor = true;
            this.isSearchByInternalBarcodeOnlyCheckBox.CheckedChanged += new System.EventHandler(this.IsSearchByInternalBarcodeOnlyCheckBox_CheckedChanged);
            // 
            // isConfirmChooseByBarcodeCheckBox
            // 
            this.isConfirmChooseByBarcodeCheckBox.AutoSize = true;
            this.isConfirmChooseByBarcodeCheckBox.Location = new System.Drawing.Point(3, 53);
            this.isConfirmChooseByBarcodeCheckBox.Name = "isConfirmChooseByBarcodeCheckBox";
            this.isConfirmChooseByBarcodeCheckBox.Size = new System.Drawing.Size(207, 17);
            this.isConfirmChooseByBarcodeCheckBox.TabIndex = 56;
            this.isConfirmChooseByBarcodeCheckBox.Text = "Подтверждать выбор партии по ШК";
            this.isConfirmChooseByBarcodeCheckBox.UseVisualStyleBackColor = true;
            this.isConfirmChooseByBarcodeCheckBox.CheckedChanged += new System.EventHandler(this.IsConfirmChooseByBarcodeCheckBox_CheckedChanged);
            // 
            // selectionModeComboBox
            // 
            this.selectionModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectionModeComboBox.FormattingEnabled = true;
            this.selectionModeComboBox.Location = new System.Drawing.Point(3, 26);
            this.selectionModeComboBox.Name = "selectionModeComboBox";
            this.selectionModeComboBox.Size = new System.Drawing.Size(233, 21);
            this.selectionModeComboBox.TabIndex = 57;
            this.selectionModeComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectionModeComboBox_SelectedIndexChanged);
            // 
            // CashRegisterInternalBarcodeSearchSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.selectionModeComboBox);
            this.Controls.Add(this.isConfirmChooseByBarcodeCheckBox);
            this.Controls.Add(this.isSearchByInternalBarcodeOnlyCheckBox);
            this.Name = "CashRegisterInternalBarcodeSearchSettings";
            this.Size = new System.Drawing.Size(239, 78);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox isSearchByInternalBarcodeOnlyCheckBox;
        private System.Windows.Forms.CheckBox isConfirmChooseByBarcodeCheckBox;
        private System.Windows.Forms.ComboBox selectionModeComboBox;
    }
}
