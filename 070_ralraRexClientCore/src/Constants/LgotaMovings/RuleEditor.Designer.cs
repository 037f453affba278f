namespace ralraRex.Client.Core.Constants.LgotaMovings
{
    partial class RuleEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl ContractorFromSelector;
        private System.Windows.Forms.RadioButton rbContractorFrom;
        private System.Windows.Forms.RadioButton rbAnyContractorFrom;
        private System.Windows.Forms.Panel panel2;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl TypeStoreFromSelector;
        private System.Windows.Forms.RadioButton rbTypeStoreFrom;
        private System.Windows.Forms.RadioButton rbAnyTypeStoreFrom;
        private System.Windows.Forms.ComboBox cmbGrants;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel3;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl StoreFromSelector;
        private System.Windows.Forms.RadioButton rbStoreFrom;
        private System.Windows.Forms.RadioButton rbAnyStoreFrom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel4;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl StoreToSelector;
        private System.Windows.Forms.RadioButton rbStoreTo;
        private System.Windows.Forms.RadioButton rbAnyStoreTo;
        private System.Windows.Forms.Panel panel5;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl TypeStoreToSelector;
        private System.Windows.Forms.RadioButton rbTypeStoreTo;
        private System.Windows.Forms.RadioButton rbAnyTypeStoreTo;
        private System.Windows.Forms.Panel panel6;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl ContractorToSelector;
        private System.Windows.Forms.RadioButton rbContractorTo;
        private System.Windows.Forms.RadioButton rbAnyContractorTo;
        private System.Windows.Forms.Panel panel7;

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
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ContractorFromSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.rbContractorFrom = new System.Windows.Forms.RadioButton();
            this.rbAnyContractorFrom = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.TypeStoreFromSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.rbTypeStoreFrom = new System.Windows.Forms.RadioButton();
            this.rbAnyTypeStoreFrom = new System.Windows.Forms.RadioButton();
            this.cmbGrants = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.StoreFromSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.rbStoreFrom = new System.Windows.Forms.RadioButton();
            this.rbAnyStoreFrom = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.StoreToSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.rbStoreTo = new System.Windows.Forms.RadioButton();
            this.rbAnyStoreTo = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.TypeStoreToSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.rbTypeStoreTo = new System.Windows.Forms.RadioButton();
            this.rbAnyTypeStoreTo = new System.Windows.Forms.RadioButton();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ContractorToSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.rbContractorTo = new System.Windows.Forms.RadioButton();
            this.rbAnyContractorTo = new System.Windows.Forms.RadioButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 257);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 9;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(344, 260);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Правило:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ContractorFromSelector);
            this.panel1.Controls.Add(this.rbContractorFrom);
            this.panel1.Controls.Add(this.rbAnyContractorFrom);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(474, 71);
            this.panel1.TabIndex = 11;
            // 
            // ContractorFromSelector
            // 
            this.ContractorFromSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ContractorFromSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ContractorFromSelector.FocusAfterSelectEntity = true;
            this.ContractorFromSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ContractorFromSelector.Location = new System.Drawing.Point(96, 34);
            this.ContractorFromSelector.Name = "ContractorFromSelector";
            this.ContractorFromSelector.PluginMnemocode = "CONTRACTOR";
            this.ContractorFromSelector.SelectNextControlAfterSelectEntity = false;
            this.ContractorFromSelector.Size = new System.Drawing.Size(363, 20);
            this.ContractorFromSelector.TabIndex = 9;
            this.ContractorFromSelector.UseEnterToOpenPlugin = true;
            this.ContractorFromSelector.UseSpaceToOpenPlugin = true;
            this.ContractorFromSelector.ValueChanged += new System.EventHandler(this.ContractorFromSelector_ValueChanged);
            // 
            // rbContractorFrom
            // 
            this.rbContractorFrom.AutoSize = true;
            this.rbContractorFrom.Location = new System.Drawing.Point(15, 34);
            this.rbContractorFrom.Name = "rbContractorFrom";
            this.rbContractorFrom.Size = new System.Drawing.Size(65, 17);
            this.rbContractorFrom.TabIndex = 8;
            this.rbContractorFrom.Text = "Только:";
            this.rbContractorFrom.UseVisualStyleBackColor = true;
            this.rbContractorFrom.CheckedChanged += new System.EventHandler(this.rbAnyContractorFrom_CheckedChanged);
            // 
            // rbAnyContractorFrom
            // 
            this.rbAnyContractorFrom.AutoSize = true;
            this.rbAnyContractorFrom.Location = new System.Drawing.Point(15, 11);
            this.rbAnyContractorFrom.Name = "rbAnyContractorFrom";
            this.rbAnyContractorFrom.Size = new System.Drawing.Size(119, 17);
            this.rbAnyContractorFrom.TabIndex = 7;
            this.rbAnyContractorFrom.Text = "Любой контрагент";
            this.rbAnyContractorFrom.UseVisualStyleBackColor = true;
            this.rbAnyContractorFrom.CheckedChanged += new System.EventHandler(this.rbAnyContractorFrom_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.TypeStoreFromSelector);
            this.panel2.Controls.Add(this.rbTypeStoreFrom);
            this.panel2.Controls.Add(this.rbAnyTypeStoreFrom);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 87);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(474, 68);
            this.panel2.TabIndex = 12;
            // 
            // TypeStoreFromSelector
            // 
            this.TypeStoreFromSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.TypeStoreFromSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.TypeStoreFromSelector.FocusAfterSelectEntity = true;
            this.TypeStoreFromSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.TypeStoreFromSelector.Location = new System.Drawing.Point(96, 32);
            this.TypeStoreFromSelector.Name = "TypeStoreFromSelector";
            this.TypeStoreFromSelector.PluginMnemocode = "STORE_TYPE";
            this.TypeStoreFromSelector.SelectNextControlAfterSelectEntity = false;
            this.TypeStoreFromSelector.Size = new System.Drawing.Size(363, 20);
            this.TypeStoreFromSelector.TabIndex = 10;
            this.TypeStoreFromSelector.UseEnterToOpenPlugin = true;
            this.TypeStoreFromSelector.UseSpaceToOpenPlugin = true;
            this.TypeStoreFromSelector.ValueChanged += new System.EventHandler(this.TypeStoreFromSelector_ValueChanged);
            // 
            // rbTypeStoreFrom
            // 
            this.rbTypeStoreFrom.AutoSize = true;
            this.rbTypeStoreFrom.Location = new System.Drawing.Point(15, 32);
            this.rbTypeStoreFrom.Name = "rbTypeStoreFrom";
            this.rbTypeStoreFrom.Size = new System.Drawing.Size(65, 17);
            this.rbTypeStoreFrom.TabIndex = 9;
            this.rbTypeStoreFrom.Text = "Только:";
            this.rbTypeStoreFrom.UseVisualStyleBackColor = true;
            this.rbTypeStoreFrom.CheckedChanged += new System.EventHandler(this.rbAnyTypeStoreFrom_CheckedChanged);
            // 
            // rbAnyTypeStoreFrom
            // 
            this.rbAnyTypeStoreFrom.AutoSize = true;
            this.rbAnyTypeStoreFrom.Location = new System.Drawing.Point(15, 9);
            this.rbAnyTypeStoreFrom.Name = "rbAnyTypeStoreFrom";
            this.rbAnyTypeStoreFrom.Size = new System.Drawing.Size(118, 17);
            this.rbAnyTypeStoreFrom.TabIndex = 8;
            this.rbAnyTypeStoreFrom.Text = "Любой тип склада";
            this.rbAnyTypeStoreFrom.UseVisualStyleBackColor = true;
            this.rbAnyTypeStoreFrom.CheckedChanged += new System.EventHandler(this.rbAnyTypeStoreFrom_CheckedChanged);
            // 
            // cmbGrants
            // 
            this.cmbGrants.DisplayMember = "Value";
            this.cmbGrants.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGrants.FormattingEnabled = true;
            this.cmbGrants.Location = new System.Drawing.Point(428, 257);
            this.cmbGrants.Name = "cmbGrants";
            this.cmbGrants.Size = new System.Drawing.Size(197, 21);
            this.cmbGrants.TabIndex = 13;
            this.cmbGrants.ValueMember = "Key";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 228);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Отправитель";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.StoreFromSelector);
            this.panel3.Controls.Add(this.rbStoreFrom);
            this.panel3.Controls.Add(this.rbAnyStoreFrom);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 155);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(474, 68);
            this.panel3.TabIndex = 13;
            // 
            // StoreFromSelector
            // 
            this.StoreFromSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.StoreFromSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.StoreFromSelector.FocusAfterSelectEntity = true;
            this.StoreFromSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.StoreFromSelector.Location = new System.Drawing.Point(96, 32);
            this.StoreFromSelector.Name = "StoreFromSelector";
            this.StoreFromSelector.PluginMnemocode = "STORE";
            this.StoreFromSelector.SelectNextControlAfterSelectEntity = false;
            this.StoreFromSelector.Size = new System.Drawing.Size(363, 20);
            this.StoreFromSelector.TabIndex = 10;
            this.StoreFromSelector.UseEnterToOpenPlugin = true;
            this.StoreFromSelector.UseSpaceToOpenPlugin = true;
            this.StoreFromSelector.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.StoreFromSelector_BeforePluginShow);
            this.StoreFromSelector.ValueChanged += new System.EventHandler(this.StoreFromSelector_ValueChanged);
            // 
            // rbStoreFrom
            // 
            this.rbStoreFrom.AutoSize = true;
            this.rbStoreFrom.Location = new System.Drawing.Point(15, 32);
            this.rbStoreFrom.Name = "rbStoreFrom";
            this.rbStoreFrom.Size = new System.Drawing.Size(65, 17);
            this.rbStoreFrom.TabIndex = 9;
            this.rbStoreFrom.Text = "Только:";
            this.rbStoreFrom.UseVisualStyleBackColor = true;
            this.rbStoreFrom.CheckedChanged += new System.EventHandler(this.rbAnyStoreFrom_CheckedChanged);
            // 
            // rbAnyStoreFrom
            // 
            this.rbAnyStoreFrom.AutoSize = true;
            this.rbAnyStoreFrom.Location = new System.Drawing.Point(15, 9);
            this.rbAnyStoreFrom.Name = "rbAnyStoreFrom";
            this.rbAnyStoreFrom.Size = new System.Drawing.Size(92, 17);
            this.rbAnyStoreFrom.TabIndex = 8;
            this.rbAnyStoreFrom.Text = "Любой склад";
            this.rbAnyStoreFrom.UseVisualStyleBackColor = true;
            this.rbAnyStoreFrom.CheckedChanged += new System.EventHandler(this.rbAnyStoreFrom_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel4);
            this.groupBox2.Controls.Add(this.panel5);
            this.groupBox2.Controls.Add(this.panel6);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox2.Location = new System.Drawing.Point(478, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 228);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Получатель";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.StoreToSelector);
            this.panel4.Controls.Add(this.rbStoreTo);
            this.panel4.Controls.Add(this.rbAnyStoreTo);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 155);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(474, 68);
            this.panel4.TabIndex = 13;
            // 
            // StoreToSelector
            // 
            this.StoreToSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.StoreToSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.StoreToSelector.FocusAfterSelectEntity = true;
            this.StoreToSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.StoreToSelector.Location = new System.Drawing.Point(96, 32);
            this.StoreToSelector.Name = "StoreToSelector";
            this.StoreToSelector.PluginMnemocode = "STORE";
            this.StoreToSelector.SelectNextControlAfterSelectEntity = false;
            this.StoreToSelector.Size = new System.Drawing.Size(363, 20);
            this.StoreToSelector.TabIndex = 10;
            this.StoreToSelector.UseEnterToOpenPlugin = true;
            this.StoreToSelector.UseSpaceToOpenPlugin = true;
            this.StoreToSelector.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.StoreToSelector_BeforePluginShow);
            this.StoreToSelector.ValueChanged += new System.EventHandler(this.StoreToSelector_ValueChanged);
            // 
            // rbStoreTo
            // 
            this.rbStoreTo.AutoSize = true;
            this.rbStoreTo.Location = new System.Drawing.Point(15, 32);
            this.rbStoreTo.Name = "rbStoreTo";
            this.rbStoreTo.Size = new System.Drawing.Size(65, 17);
            this.rbStoreTo.TabIndex = 9;
            this.rbStoreTo.Text = "Только:";
            this.rbStoreTo.UseVisualStyleBackColor = true;
            // 
            // rbAnyStoreTo
            // 
            this.rbAnyStoreTo.AutoSize = true;
            this.rbAnyStoreTo.Location = new System.Drawing.Point(15, 9);
            this.rbAnyStoreTo.Name = "rbAnyStoreTo";
            this.rbAnyStoreTo.Size = new System.Drawing.Size(92, 17);
            this.rbAnyStoreTo.TabIndex = 8;
            this.rbAnyStoreTo.Text = "Любой склад";
            this.rbAnyStoreTo.UseVisualStyleBackColor = true;
            this.rbAnyStoreTo.CheckedChanged += new System.EventHandler(this.rbAnyStoreTo_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.TypeStoreToSelector);
            this.panel5.Controls.Add(this.rbTypeStoreTo);
            this.panel5.Controls.Add(this.rbAnyTypeStoreTo);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 87);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(474, 68);
            this.panel5.TabIndex = 12;
            // 
            // TypeStoreToSelector
            // 
            this.TypeStoreToSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.TypeStoreToSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.TypeStoreToSelector.FocusAfterSelectEntity = true;
            this.TypeStoreToSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.TypeStoreToSelector.Location = new System.Drawing.Point(96, 32);
            this.TypeStoreToSelector.Name = "TypeStoreToSelector";
            this.TypeStoreToSelector.PluginMnemocode = "STORE_TYPE";
            this.TypeStoreToSelector.SelectNextControlAfterSelectEntity = false;
            this.TypeStoreToSelector.Size = new System.Drawing.Size(363, 20);
            this.TypeStoreToSelector.TabIndex = 10;
            this.TypeStoreToSelector.UseEnterToOpenPlugin = true;
            this.TypeStoreToSelector.UseSpaceToOpenPlugin = true;
            this.TypeStoreToSelector.TextChanged += new System.EventHandler(this.TypeStoreToSelector_TextChanged);
            // 
            // rbTypeStoreTo
            // 
            this.rbTypeStoreTo.AutoSize = true;
            this.rbTypeStoreTo.Location = new System.Drawing.Point(15, 32);
            this.rbTypeStoreTo.Name = "rbTypeStoreTo";
            this.rbTypeStoreTo.Size = new System.Drawing.Size(65, 17);
            this.rbTypeStoreTo.TabIndex = 9;
            this.rbTypeStoreTo.Text = "Только:";
            this.rbTypeStoreTo.UseVisualStyleBackColor = true;
            // 
            // rbAnyTypeStoreTo
            // 
            this.rbAnyTypeStoreTo.AutoSize = true;
            this.rbAnyTypeStoreTo.Location = new System.Drawing.Point(15, 9);
            this.rbAnyTypeStoreTo.Name = "rbAnyTypeStoreTo";
            this.rbAnyTypeStoreTo.Size = new System.Drawing.Size(118, 17);
            this.rbAnyTypeStoreTo.TabIndex = 8;
            this.rbAnyTypeStoreTo.Text = "Любой тип склада";
            this.rbAnyTypeStoreTo.UseVisualStyleBackColor = true;
            this.rbAnyTypeStoreTo.CheckedChanged += new System.EventHandler(this.rbAnyTypeStoreTo_CheckedChanged);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.ContractorToSelector);
            this.panel6.Controls.Add(this.rbContractorTo);
            this.panel6.Controls.Add(this.rbAnyContractorTo);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(3, 16);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(474, 71);
            this.panel6.TabIndex = 11;
            // 
            // ContractorToSelector
            // 
            this.ContractorToSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ContractorToSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ContractorToSelector.FocusAfterSelectEntity = true;
            this.ContractorToSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ContractorToSelector.Location = new System.Drawing.Point(96, 34);
            this.ContractorToSelector.Name = "ContractorToSelector";
            this.ContractorToSelector.PluginMnemocode = "CONTRACTOR";
            this.ContractorToSelector.SelectNextControlAfterSelectEntity = false;
            this.ContractorToSelector.Size = new System.Drawing.Size(363, 20);
            this.ContractorToSelector.TabIndex = 9;
            this.ContractorToSelector.UseEnterToOpenPlugin = true;
            this.ContractorToSelector.UseSpaceToOpenPlugin = true;
            this.ContractorToSelector.ValueChanged += new System.EventHandler(this.ContractorToSelector_ValueChanged);
            // 
            // rbContractorTo
            // 
            this.rbContractorTo.AutoSize = true;
            this.rbContractorTo.Location = new System.Drawing.Point(15, 34);
            this.rbContractorTo.Name = "rbContractorTo";
            this.rbContractorTo.Size = new System.Drawing.Size(65, 17);
            this.rbContractorTo.TabIndex = 8;
            this.rbContractorTo.Text = "Только:";
            this.rbContractorTo.UseVisualStyleBackColor = true;
            // 
            // rbAnyContractorTo
            // 
            this.rbAnyContractorTo.AutoSize = true;
            this.rbAnyContractorTo.Location = new System.Drawing.Point(15, 11);
            this.rbAnyContractorTo.Name = "rbAnyContractorTo";
            this.rbAnyContractorTo.Size = new System.Drawing.Size(119, 17);
            this.rbAnyContractorTo.TabIndex = 7;
            this.rbAnyContractorTo.Text = "Любой контрагент";
            this.rbAnyContractorTo.UseVisualStyleBackColor = true;
            this.rbAnyContractorTo.CheckedChanged += new System.EventHandler(this.rbAnyContractorTo_CheckedChanged);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.groupBox1);
            this.panel7.Controls.Add(this.groupBox2);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(958, 228);
            this.panel7.TabIndex = 16;
            // 
            // RuleEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(958, 300);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.cmbGrants);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RuleEditor";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
