namespace ralraRex.Client.Core.TCD
{
    partial class FrmFile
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

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.numQuantityFieldNumber = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numBarcodeFieldNumber = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.radioButtonFormatCsv = new System.Windows.Forms.RadioButton();
            this.radioButtonFormatDbf = new System.Windows.Forms.RadioButton();
            this.textBoxDelimiter = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.radioButtonFormatTxt = new System.Windows.Forms.RadioButton();
            this.groupBoxColumns = new System.Windows.Forms.GroupBox();
            this.checkBoxQuantityEnabled = new System.Windows.Forms.CheckBox();
            this.checkBoxBestBeforeEnabled = new System.Windows.Forms.CheckBox();
            this.checkBoxDividerEnabled = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numBestBeforeFieldNumber = new System.Windows.Forms.NumericUpDown();
            this.numDividerFieldNumber = new System.Windows.Forms.NumericUpDown();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numQuantityFieldNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBarcodeFieldNumber)).BeginInit();
            this.groupBoxFile.SuspendLayout();
            this.groupBoxColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBestBeforeFieldNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDividerFieldNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(260, 253);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImport.Location = new System.Drawing.Point(179, 253);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "Импорт";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // numQuantityFieldNumber
            // 
            this.numQuantityFieldNumber.Location = new System.Drawing.Point(330, 45);
            this.numQuantityFieldNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numQuantityFieldNumber.Name = "numQuantityFieldNumber";
            this.numQuantityFieldNumber.Size = new System.Drawing.Size(85, 20);
            this.numQuantityFieldNumber.TabIndex = 17;
            this.numQuantityFieldNumber.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(97, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(194, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Порядковый № колонки количества:";
            // 
            // numBarcodeFieldNumber
            // 
            this.numBarcodeFieldNumber.Location = new System.Drawing.Point(330, 19);
            this.numBarcodeFieldNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numBarcodeFieldNumber.Name = "numBarcodeFieldNumber";
            this.numBarcodeFieldNumber.Size = new System.Drawing.Size(85, 20);
            this.numBarcodeFieldNumber.TabIndex = 15;
            this.numBarcodeFieldNumber.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(97, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(184, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Идентификатор партии (ВШК/КИЗ)";
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.radioButtonFormatCsv);
            this.groupBoxFile.Controls.Add(this.radioButtonFormatDbf);
            this.groupBoxFile.Controls.Add(this.textBoxDelimiter);
            this.groupBoxFile.Controls.Add(this.label5);
            this.groupBoxFile.Controls.Add(this.buttonSelectFile);
            this.groupBoxFile.Controls.Add(this.textBoxFileName);
            this.groupBoxFile.Controls.Add(this.radioButtonFormatTxt);
            this.groupBoxFile.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(492, 104);
            this.groupBoxFile.TabIndex = 20;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Файл";
            // 
            // radioButtonFormatCsv
            // 
            this.radioButtonFormatCsv.AutoSize = true;
            this.radioButtonFormatCsv.Location = new System.Drawing.Point(348, 17);
            this.radioButtonFormatCsv.Name = "radioButtonFormatCsv";
            this.radioButtonFormatCsv.Size = new System.Drawing.Size(111, 17);
            this.radioButtonFormatCsv.TabIndex = 3;
            this.radioButtonFormatCsv.Text = "Файл CSV (*.csv)";
            this.radioButtonFormatCsv.UseVisualStyleBackColor = true;
            this.radioButtonFormatCsv.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButtonFormatDbf
            // 
            this.radioButtonFormatDbf.AutoSize = true;
            this.radioButtonFormatDbf.Location = new System.Drawing.Point(181, 17);
            this.radioButtonFormatDbf.Name = "radioButtonFormatDbf";
            this.radioButtonFormatDbf.Size = new System.Drawing.Size(131, 17);
            this.radioButtonFormatDbf.TabIndex = 0;
            this.radioButtonFormatDbf.Text = "Файл dBase IV (*.dbf)";
            this.radioButtonFormatDbf.UseVisualStyleBackColor = true;
            this.radioButtonFormatDbf.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // textBoxDelimiter
            // 
            this.textBoxDelimiter.Location = new System.Drawing.Point(93, 40);
            this.textBoxDelimiter.MaxLength = 1;
            this.textBoxDelimiter.Name = "textBoxDelimiter";
            this.textBoxDelimiter.Size = new System.Drawing.Size(42, 20);
            this.textBoxDelimiter.TabIndex = 2;
            this.textBoxDelimiter.Text = ";";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Разделитель";
            // 
            // buttonSelectFile
            // 
            this.buttonSelectFile.Location = new System.Drawing.Point(455, 64);
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.Size = new System.Drawing.Size(24, 23);
            this.buttonSelectFile.TabIndex = 1;
            this.buttonSelectFile.Text = "...";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(17, 67);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new System.Drawing.Size(432, 20);
            this.textBoxFileName.TabIndex = 0;
            // 
            // radioButtonFormatTxt
            // 
            this.radioButtonFormatTxt.AutoSize = true;
            this.radioButtonFormatTxt.Checked = true;
            this.radioButtonFormatTxt.Location = new System.Drawing.Point(17, 17);
            this.radioButtonFormatTxt.Name = "radioButtonFormatTxt";
            this.radioButtonFormatTxt.Size = new System.Drawing.Size(137, 17);
            this.radioButtonFormatTxt.TabIndex = 0;
            this.radioButtonFormatTxt.TabStop = true;
            this.radioButtonFormatTxt.Text = "Текстовый файл (*.txt)";
            this.radioButtonFormatTxt.UseVisualStyleBackColor = true;
            this.radioButtonFormatTxt.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // groupBoxColumns
            // 
            this.groupBoxColumns.Controls.Add(this.checkBoxQuantityEnabled);
            this.groupBoxColumns.Controls.Add(this.checkBoxBestBeforeEnabled);
            this.groupBoxColumns.Controls.Add(this.checkBoxDividerEnabled);
            this.groupBoxColumns.Controls.Add(this.label4);
            this.groupBoxColumns.Controls.Add(this.label1);
            this.groupBoxColumns.Controls.Add(this.label2);
            this.groupBoxColumns.Controls.Add(this.numBestBeforeFieldNumber);
            this.groupBoxColumns.Controls.Add(this.numDividerFieldNumber);
            this.groupBoxColumns.Controls.Add(this.numBarcodeFieldNumber);
            this.groupBoxColumns.Controls.Add(this.numQuantityFieldNumber);
            this.groupBoxColumns.Controls.Add(this.label3);
            this.groupBoxColumns.Location = new System.Drawing.Point(12, 122);
            this.groupBoxColumns.Name = "groupBoxColumns";
            this.groupBoxColumns.Size = new System.Drawing.Size(491, 125);
            this.groupBoxColumns.TabIndex = 21;
            this.groupBoxColumns.TabStop = false;
            this.groupBoxColumns.Text = "Колонки";
            // 
            // checkBoxQuantityEnabled
            // 
            this.checkBoxQuantityEnabled.AutoSize = true;
            this.checkBoxQuantityEnabled.Location = new System.Drawing.Point(76, 46);
            this.checkBoxQuantityEnabled.Name = "checkBoxQuantityEnabled";
            this.checkBoxQuantityEnabled.Size = new System.Drawing.Size(15, 14);
            this.checkBoxQuantityEnabled.TabIndex = 23;
            this.checkBoxQuantityEnabled.UseVisualStyleBackColor = true;
            this.checkBoxQuantityEnabled.CheckedChanged += new System.EventHandler(this.checkBoxQuantityEnabled_CheckedChanged);
            // 
            // checkBoxBestBeforeEnabled
            // 
            this.checkBoxBestBeforeEnabled.AutoSize = true;
            this.checkBoxBestBeforeEnabled.Location = new System.Drawing.Point(76, 99);
            this.checkBoxBestBeforeEnabled.Name = "checkBoxBestBeforeEnabled";
            this.checkBoxBestBeforeEnabled.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBestBeforeEnabled.TabIndex = 22;
            this.checkBoxBestBeforeEnabled.UseVisualStyleBackColor = true;
            this.checkBoxBestBeforeEnabled.CheckedChanged += new System.EventHandler(this.checkBoxBestBeforeEnabled_CheckedChanged);
            // 
            // checkBoxDividerEnabled
            // 
            this.checkBoxDividerEnabled.AutoSize = true;
            this.checkBoxDividerEnabled.Location = new System.Drawing.Point(76, 73);
            this.checkBoxDividerEnabled.Name = "checkBoxDividerEnabled";
            this.checkBoxDividerEnabled.Size = new System.Drawing.Size(15, 14);
            this.checkBoxDividerEnabled.TabIndex = 22;
            this.checkBoxDividerEnabled.UseVisualStyleBackColor = true;
            this.checkBoxDividerEnabled.CheckedChanged += new System.EventHandler(this.checkBoxDividerEnabled_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(97, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(215, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Порядковый № колонки срока годности:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(97, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(183, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Порядковый № колонки делителя:";
            // 
            // numBestBeforeFieldNumber
            // 
            this.numBestBeforeFieldNumber.Enabled = false;
            this.numBestBeforeFieldNumber.Location = new System.Drawing.Point(330, 97);
            this.numBestBeforeFieldNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numBestBeforeFieldNumber.Name = "numBestBeforeFieldNumber";
            this.numBestBeforeFieldNumber.Size = new System.Drawing.Size(85, 20);
            this.numBestBeforeFieldNumber.TabIndex = 15;
            this.numBestBeforeFieldNumber.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // numDividerFieldNumber
            // 
            this.numDividerFieldNumber.Enabled = false;
            this.numDividerFieldNumber.Location = new System.Drawing.Point(330, 71);
            this.numDividerFieldNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numDividerFieldNumber.Name = "numDividerFieldNumber";
            this.numDividerFieldNumber.Size = new System.Drawing.Size(85, 20);
            this.numDividerFieldNumber.TabIndex = 15;
            this.numDividerFieldNumber.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "*.txt";
            this.openFileDialog.Filter = "Текстовый файл (*.txt)|*.txt";
            // 
            // FrmFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 283);
            this.Controls.Add(this.groupBoxColumns);
            this.Controls.Add(this.groupBoxFile);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Загрузка из файла";
            ((System.ComponentModel.ISupportInitialize)(this.numQuantityFieldNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBarcodeFieldNumber)).EndInit();
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.groupBoxColumns.ResumeLayout(false);
            this.groupBoxColumns.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBestBeforeFieldNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDividerFieldNumber)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.NumericUpDown numQuantityFieldNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numBarcodeFieldNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxFile;
        private System.Windows.Forms.RadioButton radioButtonFormatDbf;
        private System.Windows.Forms.TextBox textBoxDelimiter;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonSelectFile;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.RadioButton radioButtonFormatTxt;
        private System.Windows.Forms.GroupBox groupBoxColumns;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numBestBeforeFieldNumber;
        private System.Windows.Forms.NumericUpDown numDividerFieldNumber;
        private System.Windows.Forms.CheckBox checkBoxBestBeforeEnabled;
        private System.Windows.Forms.CheckBox checkBoxDividerEnabled;
        private System.Windows.Forms.RadioButton radioButtonFormatCsv;
        private System.Windows.Forms.CheckBox checkBoxQuantityEnabled;
    }
}
