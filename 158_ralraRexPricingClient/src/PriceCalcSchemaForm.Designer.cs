namespace ralraRex.Pricing.Client
{
    partial class PriceCalcSchemaForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.ralraRexLabel3 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.smartDescr = new ralraRex.Controls.SmartText();
            this.ralraRexLabel4 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.smartName = new ralraRex.Controls.SmartText();
            this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.ucMetaPluginSelect1 = new ralraRex.MetaData.Client.UCMetaPluginSelect();
            ((System.ComponentModel.ISupportInitialize)(this.smartDescr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 208);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 4;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Location = new System.Drawing.Point(9, 40);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(60, 13);
            this.ralraRexLabel3.TabIndex = 67;
            this.ralraRexLabel3.Text = "Описание:";
            // 
            // smartDescr
            // 
            this.smartDescr.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.smartDescr.DataMember = "DESCRIPTION";
            this.smartDescr.FIELD = ralraRex.Controls.SmartText.TextFormat.Text;
            this.smartDescr.Location = new System.Drawing.Point(144, 40);
            this.smartDescr.Mask = "";
            this.smartDescr.Name = "smartDescr";
            this.smartDescr.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.smartDescr.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartDescr.ReadOnly = false;
            this.smartDescr.Size = new System.Drawing.Size(246, 20);
            this.smartDescr.TabIndex = 65;
            this.smartDescr.Value = "";
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new System.Drawing.Point(9, 12);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(86, 13);
            this.ralraRexLabel4.TabIndex = 66;
            this.ralraRexLabel4.Text = "Наименование:";
            // 
            // smartName
            // 
            this.smartName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.smartName.DataMember = "NAME";
            this.smartName.FIELD = ralraRex.Controls.SmartText.TextFormat.Text;
            this.smartName.Location = new System.Drawing.Point(144, 12);
            this.smartName.Mask = "";
            this.smartName.Name = "smartName";
            this.smartName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.smartName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartName.ReadOnly = false;
            this.smartName.Size = new System.Drawing.Size(246, 20);
            this.smartName.TabIndex = 64;
            this.smartName.Value = "";
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.AutoSize = true;
            this.ralraRexLabel1.Location = new System.Drawing.Point(9, 132);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new System.Drawing.Size(168, 13);
            this.ralraRexLabel1.TabIndex = 71;
            this.ralraRexLabel1.Text = "Правило объединения условий:";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(12, 171);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(404, 17);
            this.radioButton2.TabIndex = 70;
            this.radioButton2.Text = "Схема расчета цен применяется, если хотя бы одно условие выполняется";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(12, 148);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(358, 17);
            this.radioButton1.TabIndex = 69;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Схема расчета цен применяется, если все условия выполняются";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(12, 95);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(173, 17);
            this.checkBox1.TabIndex = 72;
            this.checkBox1.Text = "Использовать по умолчанию";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.AutoSize = true;
            this.ralraRexLabel2.Location = new System.Drawing.Point(9, 68);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new System.Drawing.Size(129, 13);
            this.ralraRexLabel2.TabIndex = 74;
            this.ralraRexLabel2.Text = "Вид схемы расчета цен:";
            // 
            // ucMetaPluginSelect1
            // 
            this.ucMetaPluginSelect1.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.Select;
            this.ucMetaPluginSelect1.Enabled = false;
            this.ucMetaPluginSelect1.Location = new System.Drawing.Point(144, 68);
            this.ucMetaPluginSelect1.Mnemocode = "PRICING_PRICE_CALC_SCHEMA_TYPE";
            this.ucMetaPluginSelect1.Name = "ucMetaPluginSelect1";
            this.ucMetaPluginSelect1.Size = new System.Drawing.Size(246, 21);
            this.ucMetaPluginSelect1.TabIndex = 73;
            // 
            // PriceCalcSchemaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 251);
            this.Controls.Add(this.ralraRexLabel2);
            this.Controls.Add(this.ucMetaPluginSelect1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.ralraRexLabel1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.ralraRexLabel3);
            this.Controls.Add(this.smartDescr);
            this.Controls.Add(this.ralraRexLabel4);
            this.Controls.Add(this.smartName);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "PriceCalcSchemaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Схема расчета цен";
            ((System.ComponentModel.ISupportInitialize)(this.smartDescr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel3;
        private ralraRex.Controls.SmartText smartDescr;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel4;
        private ralraRex.Controls.SmartText smartName;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.CheckBox checkBox1;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
        private ralraRex.MetaData.Client.UCMetaPluginSelect ucMetaPluginSelect1;
    }
}
