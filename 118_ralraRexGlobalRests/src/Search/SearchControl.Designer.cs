namespace ralraRex.GlobalRests.Search
{
    partial class SearchControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.checkAuto = new System.Windows.Forms.CheckBox();
            this.checkSubstring = new System.Windows.Forms.CheckBox();
            this.textMask = new ralraRex.CommonEx.Controls.ralraRexBarcodeTextBox();
            this.comboFilter = new ralraRex.CommonEx.Controls.ComboBoxEx();
            this.SuspendLayout();
            // 
            // checkAuto
            // 
            this.checkAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkAuto.AutoSize = true;
            this.checkAuto.Location = new System.Drawing.Point(335, 3);
            this.checkAuto.Name = "checkAuto";
            this.checkAuto.Size = new System.Drawing.Size(87, 17);
            this.checkAuto.TabIndex = 2;
            this.checkAuto.Text = "Автофильтр";
            this.checkAuto.UseVisualStyleBackColor = true;
            // 
            // checkSubstring
            // 
            this.checkSubstring.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkSubstring.AutoSize = true;
            this.checkSubstring.Location = new System.Drawing.Point(437, 3);
            this.checkSubstring.Name = "checkSubstring";
            this.checkSubstring.Size = new System.Drawing.Size(100, 17);
            this.checkSubstring.TabIndex = 3;
            this.checkSubstring.Text = "По вхождению";
            this.checkSubstring.UseVisualStyleBackColor = true;
            // 
            // textMask
            // 
            this.textMask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textMask.AutoValidating = true;
            this.textMask.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.Area_EAN128;
            this.textMask.Location = new System.Drawing.Point(0, 0);
            this.textMask.Name = "textMask";
            this.textMask.SendDataRecivedOnEnter = true;
            this.textMask.Size = new System.Drawing.Size(185, 20);
            this.textMask.TabIndex = 0;
            this.textMask.UseBarcodeValidation = false;
            this.textMask.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textMask_KeyDown);
            this.textMask.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.textMask_OnDataReceived);
            this.textMask.TextChanged += new System.EventHandler(this.textMask_TextChanged);
            // 
            // comboFilter
            // 
            this.comboFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFilter.FormattingEnabled = true;
            this.comboFilter.Location = new System.Drawing.Point(191, 0);
            this.comboFilter.Name = "comboFilter";
            this.comboFilter.Size = new System.Drawing.Size(138, 21);
            this.comboFilter.TabIndex = 1;
            // 
            // SearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkSubstring);
            this.Controls.Add(this.checkAuto);
            this.Controls.Add(this.textMask);
            this.Controls.Add(this.comboFilter);
            this.Name = "SearchControl";
            this.Size = new System.Drawing.Size(538, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        [ralraRex.MetaData.TabOrder.ControlName("Выбор: Тип значения")]
        private ralraRex.CommonEx.Controls.ComboBoxEx comboFilter;
        [ralraRex.MetaData.TabOrder.ControlName("Текст: Значение")]
        private ralraRex.CommonEx.Controls.ralraRexBarcodeTextBox textMask;
        [ralraRex.MetaData.TabOrder.ControlName("Флаг: Авто")]
        private System.Windows.Forms.CheckBox checkAuto;
        [ralraRex.MetaData.TabOrder.ControlName("Флаг: По вхождению")]
        private System.Windows.Forms.CheckBox checkSubstring;
    }
}
