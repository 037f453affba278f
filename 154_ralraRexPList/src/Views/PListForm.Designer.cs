namespace ralraRex.PList.Views
{
    partial class PListForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PListForm));
            this.lblName = new System.Windows.Forms.Label();
            this.edtName = new System.Windows.Forms.TextBox();
            this.chbActive = new System.Windows.Forms.CheckBox();
            this.chbDefault = new System.Windows.Forms.CheckBox();
            this.modelSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.lblModel = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.typeSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.lblBaseList = new System.Windows.Forms.Label();
            this.baseListSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.edtComment = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbStores = new System.Windows.Forms.ListBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.groupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 9);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(86, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Наименование:";
            // 
            // edtName
            // 
            this.edtName.Location = new System.Drawing.Point(13, 25);
            this.edtName.Name = "edtName";
            this.edtName.Size = new System.Drawing.Size(505, 20);
            this.edtName.TabIndex = 1;
            // 
            // chbActive
            // 
            this.chbActive.AutoSize = true;
            this.chbActive.Location = new System.Drawing.Point(13, 51);
            this.chbActive.Name = "chbActive";
            this.chbActive.Size = new System.Drawing.Size(76, 17);
            this.chbActive.TabIndex = 2;
            this.chbActive.Text = "Активный";
            this.chbActive.UseVisualStyleBackColor = true;
            // 
            // chbDefault
            // 
            this.chbDefault.AutoSize = true;
            this.chbDefault.Location = new System.Drawing.Point(99, 51);
            this.chbDefault.Name = "chbDefault";
            this.chbDefault.Size = new System.Drawing.Size(99, 17);
            this.chbDefault.TabIndex = 3;
            this.chbDefault.Text = "По умолчанию";
            this.chbDefault.UseVisualStyleBackColor = true;
            // 
            // modelSelector
            // 
            this.modelSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.modelSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.modelSelector.FocusAfterSelectEntity = true;
            this.modelSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.modelSelector.Location = new System.Drawing.Point(15, 87);
            this.modelSelector.Name = "modelSelector";
            this.modelSelector.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.modelSelector.SelectNextControlAfterSelectEntity = false;
            this.modelSelector.Size = new System.Drawing.Size(503, 20);
            this.modelSelector.TabIndex = 5;
            this.modelSelector.UseEnterToOpenPlugin = true;
            this.modelSelector.UseSpaceToOpenPlugin = true;
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(12, 71);
            this.lblModel.Name = "lblModel";
            this.lblModel.Size = new System.Drawing.Size(265, 13);
            this.lblModel.TabIndex = 4;
            this.lblModel.Text = "Модель ценообразования отпускной цены склада:";
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(12, 110);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(94, 13);
            this.lblType.TabIndex = 6;
            this.lblType.Text = "Тип прайс-листа:";
            // 
            // typeSelector
            // 
            this.typeSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.typeSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.typeSelector.FocusAfterSelectEntity = true;
            this.typeSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.typeSelector.Location = new System.Drawing.Point(15, 126);
            this.typeSelector.Name = "typeSelector";
            this.typeSelector.PluginMnemocode = "P_LIST_TYPE";
            this.typeSelector.SelectNextControlAfterSelectEntity = false;
            this.typeSelector.Size = new System.Drawing.Size(503, 20);
            this.typeSelector.TabIndex = 7;
            this.typeSelector.UseEnterToOpenPlugin = true;
            this.typeSelector.UseSpaceToOpenPlugin = true;
            // 
            // lblBaseList
            // 
            this.lblBaseList.AutoSize = true;
            this.lblBaseList.Location = new System.Drawing.Point(12, 149);
            this.lblBaseList.Name = "lblBaseList";
            this.lblBaseList.Size = new System.Drawing.Size(114, 13);
            this.lblBaseList.TabIndex = 8;
            this.lblBaseList.Text = "Базовый прайс-лист:";
            // 
            // baseListSelector
            // 
            this.baseListSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.baseListSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.baseListSelector.FocusAfterSelectEntity = true;
            this.baseListSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.baseListSelector.Location = new System.Drawing.Point(15, 165);
            this.baseListSelector.Name = "baseListSelector";
            this.baseListSelector.PluginMnemocode = "P_LIST";
            this.baseListSelector.SelectNextControlAfterSelectEntity = false;
            this.baseListSelector.Size = new System.Drawing.Size(503, 20);
            this.baseListSelector.TabIndex = 9;
            this.baseListSelector.UseEnterToOpenPlugin = true;
            this.baseListSelector.UseSpaceToOpenPlugin = true;
            // 
            // edtComment
            // 
            this.edtComment.Location = new System.Drawing.Point(15, 204);
            this.edtComment.Multiline = true;
            this.edtComment.Name = "edtComment";
            this.edtComment.Size = new System.Drawing.Size(503, 76);
            this.edtComment.TabIndex = 11;
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(12, 188);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(80, 13);
            this.lblComment.TabIndex = 10;
            this.lblComment.Text = "Комментарий:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbStores);
            this.groupBox2.Controls.Add(this.toolStrip1);
            this.groupBox2.Location = new System.Drawing.Point(15, 286);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(503, 189);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Склады";
            // 
            // lbStores
            // 
            this.lbStores.DisplayMember = "StoreName";
            this.lbStores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbStores.FormattingEnabled = true;
            this.lbStores.Location = new System.Drawing.Point(3, 41);
            this.lbStores.Name = "lbStores";
            this.lbStores.Size = new System.Drawing.Size(497, 145);
            this.lbStores.TabIndex = 1;
            this.lbStores.ValueMember = "Id";
            this.lbStores.SelectedValueChanged += new System.EventHandler(this.lbStores_SelectedValueChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnDelete});
            this.toolStrip1.Location = new System.Drawing.Point(3, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(497, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(23, 22);
            this.btnAdd.Text = "toolStripButton1";
            this.btnAdd.ToolTipText = "Добавить";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(23, 22);
            this.btnDelete.Text = "toolStripButton4";
            this.btnDelete.ToolTipText = "Удалить";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(15, 480);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 13;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            // 
            // PListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 523);
            this.Controls.Add(this.edtComment);
            this.Controls.Add(this.baseListSelector);
            this.Controls.Add(this.typeSelector);
            this.Controls.Add(this.modelSelector);
            this.Controls.Add(this.ucButtonsPanel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.lblBaseList);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblModel);
            this.Controls.Add(this.chbDefault);
            this.Controls.Add(this.chbActive);
            this.Controls.Add(this.edtName);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Прайс-лист аптечного склада";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.CheckBox chbActive;
        private System.Windows.Forms.CheckBox chbDefault;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl modelSelector;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.Label lblType;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl typeSelector;
        private System.Windows.Forms.Label lblBaseList;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl baseListSelector;
        private System.Windows.Forms.TextBox edtComment;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox lbStores;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;
    }
}
