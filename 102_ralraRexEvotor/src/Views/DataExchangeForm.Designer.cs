namespace ralraRex.Evotor.Views
{
	partial class DataExchangeForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataExchangeForm));
			this.downloadGroupBox = new System.Windows.Forms.GroupBox();
			this.downloadComboBox = new System.Windows.Forms.ComboBox();
			this.periodToDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.periodToLabel = new System.Windows.Forms.Label();
			this.periodFromLabel = new System.Windows.Forms.Label();
			this.periodFromDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.downloadMetaPlaginDictonarySelectControl = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.downloadButton = new System.Windows.Forms.Button();
			this.uploadGroupBox = new System.Windows.Forms.GroupBox();
			this.uploadButton = new System.Windows.Forms.Button();
			this.uploadMetaPlaginDictonarySelectControl = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.storeUploadLabel = new System.Windows.Forms.Label();
			this.deleteButton = new System.Windows.Forms.Button();
			this.downloadAllButton = new System.Windows.Forms.Button();
			this.deleteAllButton = new System.Windows.Forms.Button();
			this.dataExchangeGroupBox = new System.Windows.Forms.GroupBox();
			this.exchangeGroupBox = new System.Windows.Forms.GroupBox();
			this.exchangeButton = new System.Windows.Forms.Button();
			this.exchangeMetaPlaginDictonarySelectControl = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.storeExchangeLabel = new System.Windows.Forms.Label();
			this.exchangeAllButton = new System.Windows.Forms.Button();
			this.accessKeyTextBox = new System.Windows.Forms.TextBox();
			this.accessKeyLabel = new System.Windows.Forms.Label();
			this.uploadAllButton = new System.Windows.Forms.Button();
			this.extendedDataExchangeGroupBox = new System.Windows.Forms.GroupBox();
			this.downloadGroupBox.SuspendLayout();
			this.uploadGroupBox.SuspendLayout();
			this.dataExchangeGroupBox.SuspendLayout();
			this.exchangeGroupBox.SuspendLayout();
			this.extendedDataExchangeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// downloadGroupBox
			// 
			this.downloadGroupBox.Controls.Add(this.downloadComboBox);
			this.downloadGroupBox.Controls.Add(this.periodToDateTimePicker);
			this.downloadGroupBox.Controls.Add(this.periodToLabel);
			this.downloadGroupBox.Controls.Add(this.periodFromLabel);
			this.downloadGroupBox.Controls.Add(this.periodFromDateTimePicker);
			this.downloadGroupBox.Controls.Add(this.downloadMetaPlaginDictonarySelectControl);
			this.downloadGroupBox.Controls.Add(this.downloadButton);
			this.downloadGroupBox.Location = new System.Drawing.Point(9, 19);
			this.downloadGroupBox.Name = "downloadGroupBox";
			this.downloadGroupBox.Size = new System.Drawing.Size(470, 141);
			this.downloadGroupBox.TabIndex = 0;
			this.downloadGroupBox.TabStop = false;
			this.downloadGroupBox.Text = "Параметры загрузки";
			// 
			// downloadComboBox
			// 
			this.downloadComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.downloadComboBox.FormattingEnabled = true;
			this.downloadComboBox.Items.AddRange(new object[] {
			"Склад:",
			"Касса:"});
			this.downloadComboBox.Location = new System.Drawing.Point(14, 66);
			this.downloadComboBox.Name = "downloadComboBox";
			this.downloadComboBox.Size = new System.Drawing.Size(70, 21);
			this.downloadComboBox.TabIndex = 6;
			this.downloadComboBox.SelectedIndexChanged += new System.EventHandler(this.downloadComboBox_SelectedIndexChanged);
			// 
			// periodToDateTimePicker
			// 
			this.periodToDateTimePicker.Location = new System.Drawing.Point(283, 25);
			this.periodToDateTimePicker.Name = "periodToDateTimePicker";
			this.periodToDateTimePicker.Size = new System.Drawing.Size(181, 20);
			this.periodToDateTimePicker.TabIndex = 5;
			this.periodToDateTimePicker.ValueChanged += new System.EventHandler(this.periodToDateTimePicker_ValueChanged);
			// 
			// periodToLabel
			// 
			this.periodToLabel.AutoSize = true;
			this.periodToLabel.Location = new System.Drawing.Point(258, 31);
			this.periodToLabel.Name = "periodToLabel";
			this.periodToLabel.Size = new System.Drawing.Size(19, 13);
			this.periodToLabel.TabIndex = 7;
			this.periodToLabel.Text = "до";
			// 
			// periodFromLabel
			// 
			this.periodFromLabel.AutoSize = true;
			this.periodFromLabel.Location = new System.Drawing.Point(11, 31);
			this.periodFromLabel.Name = "periodFromLabel";
			this.periodFromLabel.Size = new System.Drawing.Size(54, 13);
			this.periodFromLabel.TabIndex = 6;
			this.periodFromLabel.Text = "Период с";
			// 
			// periodFromDateTimePicker
			// 
			this.periodFromDateTimePicker.Location = new System.Drawing.Point(71, 25);
			this.periodFromDateTimePicker.Name = "periodFromDateTimePicker";
			this.periodFromDateTimePicker.Size = new System.Drawing.Size(181, 20);
			this.periodFromDateTimePicker.TabIndex = 4;
			this.periodFromDateTimePicker.ValueChanged += new System.EventHandler(this.periodFromDateTimePicker_ValueChanged);
			// 
			// downloadMetaPlaginDictonarySelectControl
			// 
			this.downloadMetaPlaginDictonarySelectControl.ClearTextOnValidatingIfValueIsEmpty = true;
			this.downloadMetaPlaginDictonarySelectControl.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
			this.downloadMetaPlaginDictonarySelectControl.FocusAfterSelectEntity = true;
			this.downloadMetaPlaginDictonarySelectControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.downloadMetaPlaginDictonarySelectControl.Location = new System.Drawing.Point(90, 67);
			this.downloadMetaPlaginDictonarySelectControl.Name = "downloadMetaPlaginDictonarySelectControl";
			this.downloadMetaPlaginDictonarySelectControl.PluginMnemocode = "EVOTOR_STORE";
			this.downloadMetaPlaginDictonarySelectControl.SelectNextControlAfterSelectEntity = false;
			this.downloadMetaPlaginDictonarySelectControl.Size = new System.Drawing.Size(374, 20);
			this.downloadMetaPlaginDictonarySelectControl.TabIndex = 7;
			this.downloadMetaPlaginDictonarySelectControl.UseEnterToOpenPlugin = true;
			this.downloadMetaPlaginDictonarySelectControl.UseSpaceToOpenPlugin = true;
			// 
			// downloadButton
			// 
			this.downloadButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.downloadButton.Location = new System.Drawing.Point(3, 115);
			this.downloadButton.Name = "downloadButton";
			this.downloadButton.Size = new System.Drawing.Size(464, 23);
			this.downloadButton.TabIndex = 8;
			this.downloadButton.Text = "Загрузить документы";
			this.downloadButton.UseVisualStyleBackColor = true;
			this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
			// 
			// uploadGroupBox
			// 
			this.uploadGroupBox.Controls.Add(this.uploadButton);
			this.uploadGroupBox.Controls.Add(this.uploadMetaPlaginDictonarySelectControl);
			this.uploadGroupBox.Controls.Add(this.storeUploadLabel);
			this.uploadGroupBox.Controls.Add(this.deleteButton);
			this.uploadGroupBox.Location = new System.Drawing.Point(485, 19);
			this.uploadGroupBox.Name = "uploadGroupBox";
			this.uploadGroupBox.Size = new System.Drawing.Size(470, 109);
			this.uploadGroupBox.TabIndex = 1;
			this.uploadGroupBox.TabStop = false;
			this.uploadGroupBox.Text = "Параметры выгрузки";
			// 
			// uploadButton
			// 
			this.uploadButton.Location = new System.Drawing.Point(3, 54);
			this.uploadButton.Name = "uploadButton";
			this.uploadButton.Size = new System.Drawing.Size(464, 23);
			this.uploadButton.TabIndex = 11;
			this.uploadButton.Text = "Выгрузить данные";
			this.uploadButton.UseVisualStyleBackColor = true;
			this.uploadButton.Click += new System.EventHandler(this.uploadButton_Click);
			// 
			// uploadMetaPlaginDictonarySelectControl
			// 
			this.uploadMetaPlaginDictonarySelectControl.ClearTextOnValidatingIfValueIsEmpty = true;
			this.uploadMetaPlaginDictonarySelectControl.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
			this.uploadMetaPlaginDictonarySelectControl.FocusAfterSelectEntity = true;
			this.uploadMetaPlaginDictonarySelectControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.uploadMetaPlaginDictonarySelectControl.Location = new System.Drawing.Point(54, 25);
			this.uploadMetaPlaginDictonarySelectControl.Name = "uploadMetaPlaginDictonarySelectControl";
			this.uploadMetaPlaginDictonarySelectControl.PluginMnemocode = "EVOTOR_STORE";
			this.uploadMetaPlaginDictonarySelectControl.SelectNextControlAfterSelectEntity = false;
			this.uploadMetaPlaginDictonarySelectControl.Size = new System.Drawing.Size(411, 20);
			this.uploadMetaPlaginDictonarySelectControl.TabIndex = 10;
			this.uploadMetaPlaginDictonarySelectControl.UseEnterToOpenPlugin = true;
			this.uploadMetaPlaginDictonarySelectControl.UseSpaceToOpenPlugin = true;
			// 
			// storeUploadLabel
			// 
			this.storeUploadLabel.AutoSize = true;
			this.storeUploadLabel.Location = new System.Drawing.Point(6, 28);
			this.storeUploadLabel.Name = "storeUploadLabel";
			this.storeUploadLabel.Size = new System.Drawing.Size(41, 13);
			this.storeUploadLabel.TabIndex = 3;
			this.storeUploadLabel.Text = "Склад:";
			// 
			// deleteButton
			// 
			this.deleteButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.deleteButton.Location = new System.Drawing.Point(3, 83);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(464, 23);
			this.deleteButton.TabIndex = 12;
			this.deleteButton.Text = "Очистить данные";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// downloadAllButton
			// 
			this.downloadAllButton.Location = new System.Drawing.Point(9, 166);
			this.downloadAllButton.Name = "downloadAllButton";
			this.downloadAllButton.Size = new System.Drawing.Size(470, 23);
			this.downloadAllButton.TabIndex = 9;
			this.downloadAllButton.Text = "Загрузить все документы для всех складов Эвотор";
			this.downloadAllButton.UseVisualStyleBackColor = true;
			this.downloadAllButton.Click += new System.EventHandler(this.downloadAllButton_Click);
			// 
			// deleteAllButton
			// 
			this.deleteAllButton.Location = new System.Drawing.Point(485, 166);
			this.deleteAllButton.Name = "deleteAllButton";
			this.deleteAllButton.Size = new System.Drawing.Size(470, 23);
			this.deleteAllButton.TabIndex = 14;
			this.deleteAllButton.Text = "Очистить данные для всех складов Эвотор";
			this.deleteAllButton.UseVisualStyleBackColor = true;
			this.deleteAllButton.Click += new System.EventHandler(this.deleteAllButton_Click);
			// 
			// dataExchangeGroupBox
			// 
			this.dataExchangeGroupBox.Controls.Add(this.exchangeGroupBox);
			this.dataExchangeGroupBox.Controls.Add(this.exchangeAllButton);
			this.dataExchangeGroupBox.Controls.Add(this.accessKeyTextBox);
			this.dataExchangeGroupBox.Controls.Add(this.accessKeyLabel);
			this.dataExchangeGroupBox.Location = new System.Drawing.Point(12, 12);
			this.dataExchangeGroupBox.Name = "dataExchangeGroupBox";
			this.dataExchangeGroupBox.Size = new System.Drawing.Size(964, 185);
			this.dataExchangeGroupBox.TabIndex = 2;
			this.dataExchangeGroupBox.TabStop = false;
			this.dataExchangeGroupBox.Text = "Обмен данными";
			// 
			// exchangeGroupBox
			// 
			this.exchangeGroupBox.Controls.Add(this.exchangeButton);
			this.exchangeGroupBox.Controls.Add(this.exchangeMetaPlaginDictonarySelectControl);
			this.exchangeGroupBox.Controls.Add(this.storeExchangeLabel);
			this.exchangeGroupBox.Location = new System.Drawing.Point(11, 19);
			this.exchangeGroupBox.Name = "exchangeGroupBox";
			this.exchangeGroupBox.Size = new System.Drawing.Size(945, 104);
			this.exchangeGroupBox.TabIndex = 16;
			this.exchangeGroupBox.TabStop = false;
			this.exchangeGroupBox.Text = "Параметры обмена";
			// 
			// exchangeButton
			// 
			this.exchangeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.exchangeButton.Image = global::ralraRex.Evotor.Properties.Resources.Evotor;
			this.exchangeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.exchangeButton.Location = new System.Drawing.Point(10, 45);
			this.exchangeButton.Name = "exchangeButton";
			this.exchangeButton.Size = new System.Drawing.Size(929, 54);
			this.exchangeButton.TabIndex = 1;
			this.exchangeButton.Text = "Запустить обмен данными для выбранного склада \r\n";
			this.exchangeButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.exchangeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.exchangeButton.UseVisualStyleBackColor = true;
			this.exchangeButton.Click += new System.EventHandler(this.exchangeButton_Click);
			// 
			// exchangeMetaPlaginDictonarySelectControl
			// 
			this.exchangeMetaPlaginDictonarySelectControl.ClearTextOnValidatingIfValueIsEmpty = true;
			this.exchangeMetaPlaginDictonarySelectControl.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
			this.exchangeMetaPlaginDictonarySelectControl.FocusAfterSelectEntity = true;
			this.exchangeMetaPlaginDictonarySelectControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.exchangeMetaPlaginDictonarySelectControl.Location = new System.Drawing.Point(55, 19);
			this.exchangeMetaPlaginDictonarySelectControl.Name = "exchangeMetaPlaginDictonarySelectControl";
			this.exchangeMetaPlaginDictonarySelectControl.PluginMnemocode = "EVOTOR_STORE";
			this.exchangeMetaPlaginDictonarySelectControl.SelectNextControlAfterSelectEntity = false;
			this.exchangeMetaPlaginDictonarySelectControl.Size = new System.Drawing.Size(884, 20);
			this.exchangeMetaPlaginDictonarySelectControl.TabIndex = 0;
			this.exchangeMetaPlaginDictonarySelectControl.UseEnterToOpenPlugin = true;
			this.exchangeMetaPlaginDictonarySelectControl.UseSpaceToOpenPlugin = true;
			// 
			// storeExchangeLabel
			// 
			this.storeExchangeLabel.AutoSize = true;
			this.storeExchangeLabel.Location = new System.Drawing.Point(7, 22);
			this.storeExchangeLabel.Name = "storeExchangeLabel";
			this.storeExchangeLabel.Size = new System.Drawing.Size(41, 13);
			this.storeExchangeLabel.TabIndex = 12;
			this.storeExchangeLabel.Text = "Склад:";
			// 
			// exchangeAllButton
			// 
			this.exchangeAllButton.Location = new System.Drawing.Point(11, 129);
			this.exchangeAllButton.Name = "exchangeAllButton";
			this.exchangeAllButton.Size = new System.Drawing.Size(939, 23);
			this.exchangeAllButton.TabIndex = 2;
			this.exchangeAllButton.Text = "Запустить обмен данными для всех складов Эвотор";
			this.exchangeAllButton.UseVisualStyleBackColor = true;
			this.exchangeAllButton.Click += new System.EventHandler(this.exchangeAllButton_Click);
			// 
			// accessKeyTextBox
			// 
			this.accessKeyTextBox.Location = new System.Drawing.Point(98, 158);
			this.accessKeyTextBox.Name = "accessKeyTextBox";
			this.accessKeyTextBox.Size = new System.Drawing.Size(852, 20);
			this.accessKeyTextBox.TabIndex = 3;
			this.accessKeyTextBox.Leave += new System.EventHandler(this.accessKeyTextBox_Leave);
			// 
			// accessKeyLabel
			// 
			this.accessKeyLabel.AutoSize = true;
			this.accessKeyLabel.Location = new System.Drawing.Point(13, 162);
			this.accessKeyLabel.Name = "accessKeyLabel";
			this.accessKeyLabel.Size = new System.Drawing.Size(79, 13);
			this.accessKeyLabel.TabIndex = 9;
			this.accessKeyLabel.Text = "Ключ доступа:";
			// 
			// uploadAllButton
			// 
			this.uploadAllButton.Location = new System.Drawing.Point(486, 134);
			this.uploadAllButton.Name = "uploadAllButton";
			this.uploadAllButton.Size = new System.Drawing.Size(470, 23);
			this.uploadAllButton.TabIndex = 13;
			this.uploadAllButton.Text = "Выгрузить данные для всех складов Эвотор";
			this.uploadAllButton.UseVisualStyleBackColor = true;
			this.uploadAllButton.Click += new System.EventHandler(this.uploadAllButton_Click);
			// 
			// extendedDataExchangeGroupBox
			// 
			this.extendedDataExchangeGroupBox.Controls.Add(this.downloadGroupBox);
			this.extendedDataExchangeGroupBox.Controls.Add(this.uploadGroupBox);
			this.extendedDataExchangeGroupBox.Controls.Add(this.deleteAllButton);
			this.extendedDataExchangeGroupBox.Controls.Add(this.uploadAllButton);
			this.extendedDataExchangeGroupBox.Controls.Add(this.downloadAllButton);
			this.extendedDataExchangeGroupBox.Location = new System.Drawing.Point(12, 203);
			this.extendedDataExchangeGroupBox.Name = "extendedDataExchangeGroupBox";
			this.extendedDataExchangeGroupBox.Size = new System.Drawing.Size(964, 198);
			this.extendedDataExchangeGroupBox.TabIndex = 17;
			this.extendedDataExchangeGroupBox.TabStop = false;
			this.extendedDataExchangeGroupBox.Text = "Расширенный обмен данными";
			// 
			// DataExchangeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(984, 408);
			this.Controls.Add(this.extendedDataExchangeGroupBox);
			this.Controls.Add(this.dataExchangeGroupBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1000, 447);
			this.Name = "DataExchangeForm";
			this.Text = "Обмен данными";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.downloadGroupBox.ResumeLayout(false);
			this.downloadGroupBox.PerformLayout();
			this.uploadGroupBox.ResumeLayout(false);
			this.uploadGroupBox.PerformLayout();
			this.dataExchangeGroupBox.ResumeLayout(false);
			this.dataExchangeGroupBox.PerformLayout();
			this.exchangeGroupBox.ResumeLayout(false);
			this.exchangeGroupBox.PerformLayout();
			this.extendedDataExchangeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox downloadGroupBox;
		private System.Windows.Forms.GroupBox uploadGroupBox;
		private System.Windows.Forms.Button downloadAllButton;
		private System.Windows.Forms.Button deleteAllButton;
		private System.Windows.Forms.GroupBox dataExchangeGroupBox;
		private System.Windows.Forms.Button downloadButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Label storeUploadLabel;
		private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl uploadMetaPlaginDictonarySelectControl;
		private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl downloadMetaPlaginDictonarySelectControl;
		private System.Windows.Forms.DateTimePicker periodToDateTimePicker;
		private System.Windows.Forms.Label periodToLabel;
		private System.Windows.Forms.Label periodFromLabel;
		private System.Windows.Forms.TextBox accessKeyTextBox;
		private System.Windows.Forms.Label accessKeyLabel;
		private System.Windows.Forms.DateTimePicker periodFromDateTimePicker;
		private System.Windows.Forms.ComboBox downloadComboBox;
		private System.Windows.Forms.Button uploadButton;
		private System.Windows.Forms.Button uploadAllButton;
		private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl exchangeMetaPlaginDictonarySelectControl;
		private System.Windows.Forms.Label storeExchangeLabel;
		private System.Windows.Forms.Button exchangeButton;
		private System.Windows.Forms.Button exchangeAllButton;
		private System.Windows.Forms.GroupBox exchangeGroupBox;
		private System.Windows.Forms.GroupBox extendedDataExchangeGroupBox;
	}
}
