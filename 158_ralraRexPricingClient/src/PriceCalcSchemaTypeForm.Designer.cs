namespace ralraRex.Pricing.Client
{
    partial class PriceCalcSchemaTypeForm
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
            ((System.ComponentModel.ISupportInitialize)(this.smartDescr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 84);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 5;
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
            this.ralraRexLabel3.TabIndex = 72;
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
            this.smartDescr.TabIndex = 70;
            this.smartDescr.Value = "";
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new System.Drawing.Point(9, 12);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(86, 13);
            this.ralraRexLabel4.TabIndex = 71;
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
            this.smartName.TabIndex = 69;
            this.smartName.Value = "";
            // 
            // PriceCalcSchemaTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 127);
            this.Controls.Add(this.ralraRexLabel3);
            this.Controls.Add(this.smartDescr);
            this.Controls.Add(this.ralraRexLabel4);
            this.Controls.Add(this.smartName);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "PriceCalcSchemaTypeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Вид схемы расчета цен";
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
    }
}
