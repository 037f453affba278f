namespace ralraRex.Pricing.Client
{
    partial class ExtremeAdpriceSchemaTypeForm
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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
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
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 94);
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
            this.ralraRexLabel3.Location = new System.Drawing.Point(9, 41);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(60, 13);
            this.ralraRexLabel3.TabIndex = 67;
            this.ralraRexLabel3.Text = "Описание:";
            // 
            // smartDescr
            // 
            this.smartDescr.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.smartDescr.DataMember = "DESCRIPTION";
            this.smartDescr.FIELD = ralraRex.Controls.SmartText.TextFormat.S;
            this.smartDescr.Location = new System.Drawing.Point(112, 41);
            this.smartDescr.Mask = "";
            this.smartDescr.Name = "smartDescr";
            this.smartDescr.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.smartDescr.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartDescr.ReadOnly = false;
            this.smartDescr.Size = new System.Drawing.Size(213, 20);
            this.smartDescr.TabIndex = 1;
            this.smartDescr.Value = "";
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new System.Drawing.Point(9, 12);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(86, 13);
            this.ralraRexLabel4.TabIndex = 65;
            this.ralraRexLabel4.Text = "Наименование:";
            // 
            // smartName
            // 
            this.smartName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.smartName.DataMember = "NAME";
            this.smartName.FIELD = ralraRex.Controls.SmartText.TextFormat.S;
            this.smartName.Location = new System.Drawing.Point(112, 12);
            this.smartName.Mask = "";
            this.smartName.Name = "smartName";
            this.smartName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.smartName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartName.ReadOnly = false;
            this.smartName.Size = new System.Drawing.Size(213, 20);
            this.smartName.TabIndex = 0;
            this.smartName.Value = "";
            // 
            // ExtremeAdpriceSchemaTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 137);
            this.Controls.Add(this.ralraRexLabel3);
            this.Controls.Add(this.smartDescr);
            this.Controls.Add(this.ralraRexLabel4);
            this.Controls.Add(this.smartName);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "ExtremeAdpriceSchemaTypeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Вид схемы предельных наценок";
            ((System.ComponentModel.ISupportInitialize)(this.smartDescr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MetaData.Core.UCButtonsPanel ucButtonsPanel;
        private Controls.NewControls.ralraRexLabel ralraRexLabel3;
        private Controls.SmartText smartDescr;
        private Controls.NewControls.ralraRexLabel ralraRexLabel4;
        private Controls.SmartText smartName;


    }
}
