namespace ralraRex.Dictionary.Client.Contractor
{
    partial class ContractorMotivationUC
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
            this.gbBonus = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.numericBoxMotivationPercent = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.labelBonus = new System.Windows.Forms.Label();
            this.checkBoxStore = new System.Windows.Forms.CheckBox();
            this.checkBoxGoodsGroup = new System.Windows.Forms.CheckBox();
            this.ucPluginMultiSelectStore = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.ucPluginMultiSelectGoodsGroup = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.comboBoxBonusVariant = new System.Windows.Forms.ComboBox();
            this.labelBonusVariant = new System.Windows.Forms.Label();
            this.gbBonus.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBonus
            // 
            this.gbBonus.Controls.Add(this.tableLayoutPanel1);
            this.gbBonus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbBonus.Location = new System.Drawing.Point(0, 0);
            this.gbBonus.Name = "gbBonus";
            this.gbBonus.Size = new System.Drawing.Size(563, 251);
            this.gbBonus.TabIndex = 0;
            this.gbBonus.TabStop = false;
            this.gbBonus.Text = "Бонус";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.32331F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.67669F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxStore, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxGoodsGroup, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.ucPluginMultiSelectStore, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.ucPluginMultiSelectGoodsGroup, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxBonusVariant, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelBonusVariant, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 58.20895F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.79105F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 149F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(557, 232);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.31715F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.68285F));
            this.tableLayoutPanel2.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelBonus, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(557, 34);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.numericBoxMotivationPercent);
            this.panel1.Controls.Add(this.buttonEdit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(277, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(277, 28);
            this.panel1.TabIndex = 1;
            // 
            // numericBoxMotivationPercent
            // 
            this.numericBoxMotivationPercent.DecimalPlaces = 1;
            this.numericBoxMotivationPercent.DecimalSeparator = ',';
            this.numericBoxMotivationPercent.Location = new System.Drawing.Point(0, 4);
            this.numericBoxMotivationPercent.MaxLength = 4;
            this.numericBoxMotivationPercent.Name = "numericBoxMotivationPercent";
            this.numericBoxMotivationPercent.Nullable = false;
            this.numericBoxMotivationPercent.Positive = false;
            this.numericBoxMotivationPercent.Size = new System.Drawing.Size(95, 20);
            this.numericBoxMotivationPercent.TabIndex = 1;
            this.numericBoxMotivationPercent.Text = "0,0";
            this.numericBoxMotivationPercent.ThousandSeparator = ' ';
            this.numericBoxMotivationPercent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.General;
            this.numericBoxMotivationPercent.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            // 
            // buttonEdit
            // 
            this.buttonEdit.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Удалить_16x16;
            this.buttonEdit.Location = new System.Drawing.Point(233, 0);
            this.buttonEdit.Margin = new System.Windows.Forms.Padding(0);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(27, 27);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // labelBonus
            // 
            this.labelBonus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBonus.AutoSize = true;
            this.labelBonus.Location = new System.Drawing.Point(3, 10);
            this.labelBonus.Name = "labelBonus";
            this.labelBonus.Size = new System.Drawing.Size(244, 13);
            this.labelBonus.TabIndex = 0;
            this.labelBonus.Text = "Бонусный процент сотрудников первого стола";
            this.labelBonus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxStore
            // 
            this.checkBoxStore.AutoSize = true;
            this.checkBoxStore.Location = new System.Drawing.Point(3, 62);
            this.checkBoxStore.Name = "checkBoxStore";
            this.checkBoxStore.Size = new System.Drawing.Size(65, 17);
            this.checkBoxStore.TabIndex = 3;
            this.checkBoxStore.Text = "Склады";
            this.checkBoxStore.UseVisualStyleBackColor = true;
            // 
            // checkBoxGoodsGroup
            // 
            this.checkBoxGoodsGroup.AutoSize = true;
            this.checkBoxGoodsGroup.Location = new System.Drawing.Point(277, 62);
            this.checkBoxGoodsGroup.Name = "checkBoxGoodsGroup";
            this.checkBoxGoodsGroup.Size = new System.Drawing.Size(107, 17);
            this.checkBoxGoodsGroup.TabIndex = 4;
            this.checkBoxGoodsGroup.Text = "Группы товаров";
            this.checkBoxGoodsGroup.UseVisualStyleBackColor = true;
            // 
            // ucPluginMultiSelectStore
            // 
            this.ucPluginMultiSelectStore.AllowSaveState = false;
            this.ucPluginMultiSelectStore.Caption = "";
            this.ucPluginMultiSelectStore.Location = new System.Drawing.Point(4, 87);
            this.ucPluginMultiSelectStore.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ucPluginMultiSelectStore.Mnemocode = "";
            this.ucPluginMultiSelectStore.MultiSelect = true;
            this.ucPluginMultiSelectStore.Name = "ucPluginMultiSelectStore";
            this.ucPluginMultiSelectStore.Pinnable = false;
            this.ucPluginMultiSelectStore.Size = new System.Drawing.Size(259, 140);
            this.ucPluginMultiSelectStore.TabIndex = 5;
            // 
            // ucPluginMultiSelectGoodsGroup
            // 
            this.ucPluginMultiSelectGoodsGroup.AllowSaveState = false;
            this.ucPluginMultiSelectGoodsGroup.Caption = "";
            this.ucPluginMultiSelectGoodsGroup.Location = new System.Drawing.Point(278, 87);
            this.ucPluginMultiSelectGoodsGroup.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ucPluginMultiSelectGoodsGroup.Mnemocode = "";
            this.ucPluginMultiSelectGoodsGroup.MultiSelect = true;
            this.ucPluginMultiSelectGoodsGroup.Name = "ucPluginMultiSelectGoodsGroup";
            this.ucPluginMultiSelectGoodsGroup.Pinnable = false;
            this.ucPluginMultiSelectGoodsGroup.Size = new System.Drawing.Size(267, 140);
            this.ucPluginMultiSelectGoodsGroup.TabIndex = 6;
            // 
            // comboBoxBonusVariant
            // 
            this.comboBoxBonusVariant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBonusVariant.FormattingEnabled = true;
            this.comboBoxBonusVariant.Location = new System.Drawing.Point(277, 37);
            this.comboBoxBonusVariant.Name = "comboBoxBonusVariant";
            this.comboBoxBonusVariant.Size = new System.Drawing.Size(190, 21);
            this.comboBoxBonusVariant.TabIndex = 8;
            // 
            // labelBonusVariant
            // 
            this.labelBonusVariant.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelBonusVariant.AutoSize = true;
            this.labelBonusVariant.Location = new System.Drawing.Point(3, 40);
            this.labelBonusVariant.Name = "labelBonusVariant";
            this.labelBonusVariant.Size = new System.Drawing.Size(130, 13);
            this.labelBonusVariant.TabIndex = 7;
            this.labelBonusVariant.Text = "Вариант расчета бонуса";
            this.labelBonusVariant.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ContractorMotivationUC
            // 
            this.Controls.Add(this.gbBonus);
            this.Name = "ContractorMotivationUC";
            this.Size = new System.Drawing.Size(563, 251);
            this.gbBonus.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbBonus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private CommonEx.Controls.ralraRexNumericBox numericBoxMotivationPercent;
        private System.Windows.Forms.CheckBox checkBoxStore;
        private System.Windows.Forms.CheckBox checkBoxGoodsGroup;
        private MetaData.Client.UCPluginMultiSelect ucPluginMultiSelectStore;
        private MetaData.Client.UCPluginMultiSelect ucPluginMultiSelectGoodsGroup;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comboBoxBonusVariant;
        private System.Windows.Forms.Label labelBonusVariant;
        private System.Windows.Forms.Label labelBonus;
        
    }
}
