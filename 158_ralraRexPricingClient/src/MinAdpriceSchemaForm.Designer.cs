namespace ralraRex.Pricing.Client
{
    partial class MinAdpriceSchemaForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.ralraRexLabel3 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.ucMetaPluginSelect1 = new ralraRex.MetaData.Client.UCMetaPluginSelect();
            this.smartDecimal2 = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.ralraRexLabel4 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 160);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 2;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Location = new System.Drawing.Point(9, 39);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(136, 13);
            this.ralraRexLabel3.TabIndex = 57;
            this.ralraRexLabel3.Text = "Вид схемы мин. наценок:";
            // 
            // ucMetaPluginSelect1
            // 
            this.ucMetaPluginSelect1.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.NONE;
            this.ucMetaPluginSelect1.Enabled = false;
            this.ucMetaPluginSelect1.Location = new System.Drawing.Point(186, 39);
            this.ucMetaPluginSelect1.Mnemocode = "PRICING_MIN_ADPRICE_SCHEMA_TYPE";
            this.ucMetaPluginSelect1.Name = "ucMetaPluginSelect1";
            this.ucMetaPluginSelect1.Size = new System.Drawing.Size(240, 21);
            this.ucMetaPluginSelect1.TabIndex = 1;
            // 
            // smartDecimal2
            // 
            this.smartDecimal2.DecimalPlaces = 2;
            this.smartDecimal2.DecimalSeparator = '.';
            this.smartDecimal2.Location = new System.Drawing.Point(186, 9);
            this.smartDecimal2.MaxLength = 18;
            this.smartDecimal2.Name = "smartDecimal2";
            this.smartDecimal2.Positive = true;
            this.smartDecimal2.Size = new System.Drawing.Size(240, 20);
            this.smartDecimal2.TabIndex = 0;
            this.smartDecimal2.Text = "0.00";
            this.smartDecimal2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.smartDecimal2.ThousandSeparator = ' ';
            this.smartDecimal2.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Digits;
            this.smartDecimal2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.AutoSize = true;
            this.ralraRexLabel2.Location = new System.Drawing.Point(9, 9);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new System.Drawing.Size(53, 13);
            this.ralraRexLabel2.TabIndex = 59;
            this.ralraRexLabel2.Text = "Процент:";
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new System.Drawing.Point(9, 101);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(168, 13);
            this.ralraRexLabel4.TabIndex = 64;
            this.ralraRexLabel4.Text = "Правило объединения условий:";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(12, 140);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(416, 17);
            this.radioButton2.TabIndex = 63;
            this.radioButton2.Text = "Процент применяется, если хотя бы одно условие выполняется";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(12, 117);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(370, 17);
            this.radioButton1.TabIndex = 62;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Процент применяется, если все условия выполняются";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // MinAdpriceSchemaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 203);
            this.Controls.Add(this.ralraRexLabel4);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.smartDecimal2);
            this.Controls.Add(this.ralraRexLabel2);
            this.Controls.Add(this.ralraRexLabel3);
            this.Controls.Add(this.ucMetaPluginSelect1);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "MinAdpriceSchemaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Схема минимальных наценок";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel3;
        private ralraRex.MetaData.Client.UCMetaPluginSelect ucMetaPluginSelect1;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox smartDecimal2;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel4;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;

    }
}
