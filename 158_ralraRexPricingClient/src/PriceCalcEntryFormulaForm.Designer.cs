namespace ralraRex.Pricing.Client
{
    partial class PriceCalcEntryFormulaForm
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
            this.label2 = new System.Windows.Forms.Label();
            this.ralraRexLabel3 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.ucMetaPluginSelect1 = new ralraRex.MetaData.Client.UCMetaPluginSelect();
            this.smartSelect1 = new ralraRex.Controls.SmartSelect();
            this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.smartDescr = new ralraRex.Controls.SmartText();
            this.panel1 = new System.Windows.Forms.Panel();
            this.smartCheck2 = new ralraRex.Controls.SmartCheck();
            this.ralraRexLabel6 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.smartBackRefFormula = new ralraRex.Controls.SmartSelect();
            this.ralraRexLabel5 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.selectBackRefEntryName = new ralraRex.Controls.SmartComboBox();
            this.smartName = new ralraRex.Controls.SmartText();
            this.ralraRexLabel4 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.smartDescr.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smartName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 243);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 1;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(496, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 58;
            this.label2.Text = "*";
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Location = new System.Drawing.Point(13, 115);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(106, 13);
            this.ralraRexLabel3.TabIndex = 57;
            this.ralraRexLabel3.Text = "Схема расчета цен:";
            // 
            // ucMetaPluginSelect1
            // 
            this.ucMetaPluginSelect1.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.Select;
            this.ucMetaPluginSelect1.Enabled = false;
            this.ucMetaPluginSelect1.Location = new System.Drawing.Point(193, 115);
            this.ucMetaPluginSelect1.Mnemocode = "PRICING_PRICE_CALC_SCHEMA";
            this.ucMetaPluginSelect1.Name = "ucMetaPluginSelect1";
            this.ucMetaPluginSelect1.Size = new System.Drawing.Size(240, 21);
            this.ucMetaPluginSelect1.TabIndex = 3;
            // 
            // smartSelect1
            // 
            this.smartSelect1.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Plus;
            this.smartSelect1.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            this.smartSelect1.ButtonVisible1 = true;
            this.smartSelect1.ButtonVisible2 = true;
            this.smartSelect1.DataMember = null;
            this.smartSelect1.DataMemberId = null;
            this.smartSelect1.Location = new System.Drawing.Point(193, 87);
            this.smartSelect1.Name = "smartSelect1";
            this.smartSelect1.ReadOnly = false;
            this.smartSelect1.ReadOnlyText = true;
            this.smartSelect1.SelectForSpace = true;
            this.smartSelect1.Size = new System.Drawing.Size(240, 21);
            this.smartSelect1.TabIndex = 2;
            this.smartSelect1.Value = "";
            this.smartSelect1.ValueId = ((long)(0));
            this.smartSelect1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.smartSelect1_ButtonClick);
            this.smartSelect1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.smartSelect1_KeyDown);
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.AutoSize = true;
            this.ralraRexLabel1.Location = new System.Drawing.Point(13, 87);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new System.Drawing.Size(58, 13);
            this.ralraRexLabel1.TabIndex = 60;
            this.ralraRexLabel1.Text = "Формула:";
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.AutoSize = true;
            this.ralraRexLabel2.Location = new System.Drawing.Point(13, 50);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new System.Drawing.Size(60, 13);
            this.ralraRexLabel2.TabIndex = 69;
            this.ralraRexLabel2.Text = "Описание:";
            // 
            // smartDescr
            // 
            this.smartDescr.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.smartDescr.DataMember = "DESCRIPTION";
            this.smartDescr.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.smartDescr.Location = new System.Drawing.Point(193, 50);
            this.smartDescr.Mask = "";
            this.smartDescr.Name = "smartDescr";
            this.smartDescr.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.smartDescr.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartDescr.ReadOnly = false;
            this.smartDescr.Size = new System.Drawing.Size(240, 20);
            this.smartDescr.TabIndex = 1;
            this.smartDescr.Value = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.smartCheck2);
            this.panel1.Controls.Add(this.ralraRexLabel6);
            this.panel1.Controls.Add(this.smartBackRefFormula);
            this.panel1.Controls.Add(this.ralraRexLabel5);
            this.panel1.Controls.Add(this.selectBackRefEntryName);
            this.panel1.Controls.Add(this.smartName);
            this.panel1.Controls.Add(this.ralraRexLabel4);
            this.panel1.Controls.Add(this.smartDescr);
            this.panel1.Controls.Add(this.ralraRexLabel2);
            this.panel1.Controls.Add(this.ucMetaPluginSelect1);
            this.panel1.Controls.Add(this.ralraRexLabel3);
            this.panel1.Controls.Add(this.ralraRexLabel1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.smartSelect1);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(447, 230);
            this.panel1.TabIndex = 0;
            // 
            // smartCheck2
            // 
            this.smartCheck2.DataMember = null;
            this.smartCheck2.Location = new System.Drawing.Point(16, 142);
            this.smartCheck2.Name = "smartCheck2";
            this.smartCheck2.ReadOnly = false;
            this.smartCheck2.Size = new System.Drawing.Size(417, 16);
            this.smartCheck2.TabIndex = 4;
            this.smartCheck2.TextCheck = "Использовать расчет по обратной формуле";
            this.smartCheck2.Value = false;
            this.smartCheck2.CheckedChanged += new System.EventHandler(this.smartCheck2_CheckedChanged);
            // 
            // ralraRexLabel6
            // 
            this.ralraRexLabel6.AutoSize = true;
            this.ralraRexLabel6.Location = new System.Drawing.Point(13, 194);
            this.ralraRexLabel6.Name = "ralraRexLabel6";
            this.ralraRexLabel6.Size = new System.Drawing.Size(156, 13);
            this.ralraRexLabel6.TabIndex = 76;
            this.ralraRexLabel6.Text = "Формула обратного расчета:";
            // 
            // smartBackRefFormula
            // 
            this.smartBackRefFormula.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Plus;
            this.smartBackRefFormula.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            this.smartBackRefFormula.ButtonVisible1 = true;
            this.smartBackRefFormula.ButtonVisible2 = true;
            this.smartBackRefFormula.DataMember = null;
            this.smartBackRefFormula.DataMemberId = null;
            this.smartBackRefFormula.Location = new System.Drawing.Point(193, 194);
            this.smartBackRefFormula.Name = "smartBackRefFormula";
            this.smartBackRefFormula.ReadOnly = false;
            this.smartBackRefFormula.ReadOnlyText = true;
            this.smartBackRefFormula.SelectForSpace = true;
            this.smartBackRefFormula.Size = new System.Drawing.Size(240, 21);
            this.smartBackRefFormula.TabIndex = 6;
            this.smartBackRefFormula.Value = "";
            this.smartBackRefFormula.ValueId = ((long)(0));
            this.smartBackRefFormula.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.smartSelect1_ButtonClick);
            this.smartBackRefFormula.KeyDown += new System.Windows.Forms.KeyEventHandler(this.smartBackRefFormula_KeyDown);
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.Location = new System.Drawing.Point(13, 167);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(177, 13);
            this.ralraRexLabel5.TabIndex = 74;
            this.ralraRexLabel5.Text = "Реквизит для обратного расчета:";
            // 
            // selectBackRefEntryName
            // 
            this.selectBackRefEntryName.DataMember = "NAME";
            this.selectBackRefEntryName.DataMemberId = "ID_PRICING_PRICE_CALC_ENTRY_FORMULA";
            this.selectBackRefEntryName.Location = new System.Drawing.Point(193, 167);
            this.selectBackRefEntryName.Name = "selectBackRefEntryName";
            this.selectBackRefEntryName.ReadOnly = false;
            this.selectBackRefEntryName.SelectedIndex = -1;
            this.selectBackRefEntryName.Size = new System.Drawing.Size(240, 21);
            this.selectBackRefEntryName.TabIndex = 5;
            this.selectBackRefEntryName.Value = null;
            this.selectBackRefEntryName.ValueId = ((long)(0));
            // 
            // smartName
            // 
            this.smartName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.smartName.DataMember = "NAME";
            this.smartName.Enabled = false;
            this.smartName.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.smartName.Location = new System.Drawing.Point(193, 20);
            this.smartName.Mask = "";
            this.smartName.Name = "smartName";
            this.smartName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.smartName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.smartName.Properties.ReadOnly = true;
            this.smartName.ReadOnly = true;
            this.smartName.Size = new System.Drawing.Size(240, 20);
            this.smartName.TabIndex = 0;
            this.smartName.Value = "";
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new System.Drawing.Point(13, 20);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(86, 13);
            this.ralraRexLabel4.TabIndex = 71;
            this.ralraRexLabel4.Text = "Наименование:";
            this.ralraRexLabel4.Click += new System.EventHandler(this.ralraRexLabel4_Click);
            // 
            // PriceCalcEntryFormulaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 286);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "PriceCalcEntryFormulaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Формула расчета ценового реквизита";
            this.ResizeBegin += new System.EventHandler(this.PriceCalcEntryFormulaForm_ResizeBegin);
            this.Resize += new System.EventHandler(this.PriceCalcEntryFormulaForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.smartDescr.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smartName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;
        private System.Windows.Forms.Label label2;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel3;
        private ralraRex.MetaData.Client.UCMetaPluginSelect ucMetaPluginSelect1;
        private ralraRex.Controls.SmartSelect smartSelect1;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
        private ralraRex.Controls.SmartText smartDescr;
        private System.Windows.Forms.Panel panel1;
        private ralraRex.Controls.SmartText smartName;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel4;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel6;
        private ralraRex.Controls.SmartSelect smartBackRefFormula;
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel5;
        private ralraRex.Controls.SmartComboBox selectBackRefEntryName;
        private ralraRex.Controls.SmartCheck smartCheck2;
    }
}
