namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    partial class ImportDigitalInvoiceSettingsEditor
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportDigitalInvoiceSettingsEditor));
            this.ContragentPanel = new System.Windows.Forms.Panel();
            this.checkBoxCustomFormat = new System.Windows.Forms.CheckBox();
            this.cbeDigitalInvoiceReaderName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FormatButton = new System.Windows.Forms.Button();
            this.FormatTextBox = new System.Windows.Forms.TextBox();
            this.FormatLabel = new System.Windows.Forms.Label();
            this.ContragentComboBox = new System.Windows.Forms.ComboBox();
            this.ContragentLabel = new System.Windows.Forms.Label();
            this.InvoicePanel = new System.Windows.Forms.Panel();
            this.groupBoxStores = new System.Windows.Forms.GroupBox();
            this.dataGridViewContractorStore = new System.Windows.Forms.DataGridView();
            this.Contragent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Store = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsbAddStore = new System.Windows.Forms.ToolStripButton();
            this.tsbDelStore = new System.Windows.Forms.ToolStripButton();
            this.panelFolder = new System.Windows.Forms.Panel();
            this.FolderTextBox = new System.Windows.Forms.TextBox();
            this.FolderLabel = new System.Windows.Forms.Label();
            this.ContragentPanel.SuspendLayout();
            this.InvoicePanel.SuspendLayout();
            this.groupBoxStores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContractorStore)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.panelFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContragentPanel
            // 
            this.ContragentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContragentPanel.Controls.Add(this.checkBoxCustomFormat);
            this.ContragentPanel.Controls.Add(this.cbeDigitalInvoiceReaderName);
            this.ContragentPanel.Controls.Add(this.label1);
            this.ContragentPanel.Controls.Add(this.FormatButton);
            this.ContragentPanel.Controls.Add(this.FormatTextBox);
            this.ContragentPanel.Controls.Add(this.FormatLabel);
            this.ContragentPanel.Controls.Add(this.ContragentComboBox);
            this.ContragentPanel.Controls.Add(this.ContragentLabel);
            this.ContragentPanel.Location = new System.Drawing.Point(3, 3);
            this.ContragentPanel.Name = "ContragentPanel";
            this.ContragentPanel.Size = new System.Drawing.Size(385, 112);
            this.ContragentPanel.TabIndex = 0;
            // 
            // checkBoxCustomFormat
            // 
            this.checkBoxCustomFormat.AutoSize = true;
            this.checkBoxCustomFormat.Checked = true;
            this.checkBoxCustomFormat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCustomFormat.Location = new System.Drawing.Point(134, 35);
            this.checkBoxCustomFormat.Name = "checkBoxCustomFormat";
            this.checkBoxCustomFormat.Size = new System.Drawing.Size(207, 17);
            this.checkBoxCustomFormat.TabIndex = 1;
            this.checkBoxCustomFormat.Text = "Использовать формат контрагента";
            this.checkBoxCustomFormat.UseVisualStyleBackColor = true;
            // 
            // cbeDigitalInvoiceReaderName
            // 
            this.cbeDigitalInvoiceReaderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbeDigitalInvoiceReaderName.DisplayMember = "Value";
            this.cbeDigitalInvoiceReaderName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbeDigitalInvoiceReaderName.FormattingEnabled = true;
            this.cbeDigitalInvoiceReaderName.Location = new System.Drawing.Point(134, 58);
            this.cbeDigitalInvoiceReaderName.Name = "cbeDigitalInvoiceReaderName";
            this.cbeDigitalInvoiceReaderName.Size = new System.Drawing.Size(248, 21);
            this.cbeDigitalInvoiceReaderName.TabIndex = 2;
            this.cbeDigitalInvoiceReaderName.ValueMember = "Key";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Файл настройки";
            // 
            // FormatButton
            // 
            this.FormatButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FormatButton.Location = new System.Drawing.Point(352, 85);
            this.FormatButton.Name = "FormatButton";
            this.FormatButton.Size = new System.Drawing.Size(30, 20);
            this.FormatButton.TabIndex = 4;
            this.FormatButton.Text = "...";
            this.FormatButton.UseVisualStyleBackColor = true;
            this.FormatButton.Click += new System.EventHandler(this.FormatButton_Click);
            // 
            // FormatTextBox
            // 
            this.FormatTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FormatTextBox.Location = new System.Drawing.Point(134, 85);
            this.FormatTextBox.Name = "FormatTextBox";
            this.FormatTextBox.Size = new System.Drawing.Size(212, 20);
            this.FormatTextBox.TabIndex = 3;
            // 
            // FormatLabel
            // 
            this.FormatLabel.AutoSize = true;
            this.FormatLabel.Location = new System.Drawing.Point(4, 61);
            this.FormatLabel.Name = "FormatLabel";
            this.FormatLabel.Size = new System.Drawing.Size(107, 13);
            this.FormatLabel.TabIndex = 2;
            this.FormatLabel.Text = "Формат накладных";
            // 
            // ContragentComboBox
            // 
            this.ContragentComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContragentComboBox.FormattingEnabled = true;
            this.ContragentComboBox.Location = new System.Drawing.Point(134, 6);
            this.ContragentComboBox.Name = "ContragentComboBox";
            this.ContragentComboBox.Size = new System.Drawing.Size(248, 21);
            this.ContragentComboBox.TabIndex = 0;
            // 
            // ContragentLabel
            // 
            this.ContragentLabel.AutoSize = true;
            this.ContragentLabel.Location = new System.Drawing.Point(3, 9);
            this.ContragentLabel.Name = "ContragentLabel";
            this.ContragentLabel.Size = new System.Drawing.Size(65, 13);
            this.ContragentLabel.TabIndex = 0;
            this.ContragentLabel.Text = "Контрагент";
            // 
            // InvoicePanel
            // 
            this.InvoicePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InvoicePanel.Controls.Add(this.groupBoxStores);
            this.InvoicePanel.Controls.Add(this.panelFolder);
            this.InvoicePanel.Location = new System.Drawing.Point(3, 114);
            this.InvoicePanel.Name = "InvoicePanel";
            this.InvoicePanel.Size = new System.Drawing.Size(385, 238);
            this.InvoicePanel.TabIndex = 1;
            // 
            // groupBoxStores
            // 
            this.groupBoxStores.Controls.Add(this.dataGridViewContractorStore);
            this.groupBoxStores.Controls.Add(this.toolStrip2);
            this.groupBoxStores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxStores.Location = new System.Drawing.Point(0, 28);
            this.groupBoxStores.Name = "groupBoxStores";
            this.groupBoxStores.Size = new System.Drawing.Size(385, 210);
            this.groupBoxStores.TabIndex = 7;
            this.groupBoxStores.TabStop = false;
            this.groupBoxStores.Text = "Активные склады";
            // 
            // dataGridViewContractorStore
            // 
            this.dataGridViewContractorStore.AllowUserToAddRows = false;
            this.dataGridViewContractorStore.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.dataGridViewContractorStore.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewContractorStore.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewContractorStore.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Contragent,
            this.Store});
            this.dataGridViewContractorStore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewContractorStore.Location = new System.Drawing.Point(3, 41);
            this.dataGridViewContractorStore.Name = "dataGridViewContractorStore";
            this.dataGridViewContractorStore.ReadOnly = true;
            this.dataGridViewContractorStore.Size = new System.Drawing.Size(379, 166);
            this.dataGridViewContractorStore.TabIndex = 0;
            // 
            // Contragent
            // 
            this.Contragent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Contragent.HeaderText = "Аптека";
            this.Contragent.Name = "Contragent";
            this.Contragent.ReadOnly = true;
            this.Contragent.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Contragent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Store
            // 
            this.Store.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Store.HeaderText = "Склад";
            this.Store.Name = "Store";
            this.Store.ReadOnly = true;
            this.Store.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Store.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.SystemColors.Window;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddStore,
            this.tsbDelStore});
            this.toolStrip2.Location = new System.Drawing.Point(3, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(379, 25);
            this.toolStrip2.TabIndex = 7;
            this.toolStrip2.Text = "toolStrip3";
            // 
            // tsbAddStore
            // 
            this.tsbAddStore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddStore.Image = ((System.Drawing.Image)(resources.GetObject("tsbAddStore.Image")));
            this.tsbAddStore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddStore.Name = "tsbAddStore";
            this.tsbAddStore.Size = new System.Drawing.Size(23, 22);
            this.tsbAddStore.Text = "Добавить склад";
            this.tsbAddStore.Click += new System.EventHandler(this.tsbAddStore_Click);
            // 
            // tsbDelStore
            // 
            this.tsbDelStore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelStore.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelStore.Image")));
            this.tsbDelStore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelStore.Name = "tsbDelStore";
            this.tsbDelStore.Size = new System.Drawing.Size(23, 22);
            this.tsbDelStore.Text = "Удалить склад";
            this.tsbDelStore.Click += new System.EventHandler(this.tsbDelStore_Click);
            // 
            // panelFolder
            // 
            this.panelFolder.Controls.Add(this.FolderTextBox);
            this.panelFolder.Controls.Add(this.FolderLabel);
            this.panelFolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFolder.Location = new System.Drawing.Point(0, 0);
            this.panelFolder.Name = "panelFolder";
            this.panelFolder.Size = new System.Drawing.Size(385, 28);
            this.panelFolder.TabIndex = 8;
            // 
            // FolderTextBox
            // 
            this.FolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FolderTextBox.Location = new System.Drawing.Point(134, 3);
            this.FolderTextBox.Name = "FolderTextBox";
            this.FolderTextBox.Size = new System.Drawing.Size(248, 20);
            this.FolderTextBox.TabIndex = 0;
            // 
            // FolderLabel
            // 
            this.FolderLabel.AutoSize = true;
            this.FolderLabel.Location = new System.Drawing.Point(4, 6);
            this.FolderLabel.Name = "FolderLabel";
            this.FolderLabel.Size = new System.Drawing.Size(124, 13);
            this.FolderLabel.TabIndex = 5;
            this.FolderLabel.Text = "Каталог с накладными";
            // 
            // ImportDigitalInvoiceSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.InvoicePanel);
            this.Controls.Add(this.ContragentPanel);
            this.Name = "ImportDigitalInvoiceSettingsEditor";
            this.Size = new System.Drawing.Size(391, 359);
            this.ContragentPanel.ResumeLayout(false);
            this.ContragentPanel.PerformLayout();
            this.InvoicePanel.ResumeLayout(false);
            this.groupBoxStores.ResumeLayout(false);
            this.groupBoxStores.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContractorStore)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panelFolder.ResumeLayout(false);
            this.panelFolder.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ContragentPanel;
        private System.Windows.Forms.Label ContragentLabel;
        private System.Windows.Forms.ComboBox ContragentComboBox;
        private System.Windows.Forms.Label FormatLabel;
        private System.Windows.Forms.TextBox FormatTextBox;
        private System.Windows.Forms.Button FormatButton;
        private System.Windows.Forms.Panel InvoicePanel;
        private System.Windows.Forms.TextBox FolderTextBox;
        private System.Windows.Forms.Label FolderLabel;
        private System.Windows.Forms.GroupBox groupBoxStores;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tsbAddStore;
        private System.Windows.Forms.ToolStripButton tsbDelStore;
        internal System.Windows.Forms.DataGridView dataGridViewContractorStore;
        private System.Windows.Forms.DataGridViewTextBoxColumn Contragent;
        private System.Windows.Forms.DataGridViewTextBoxColumn Store;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbeDigitalInvoiceReaderName;
        private System.Windows.Forms.CheckBox checkBoxCustomFormat;
        private System.Windows.Forms.Panel panelFolder;
    }
}
