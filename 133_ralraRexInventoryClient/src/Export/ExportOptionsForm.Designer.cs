namespace ralraRex.Inventory.Client.Export
{
    partial class ExportOptionsForm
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
            this.storeContractor = new ralraRex.CommonEx.Controls.StoreContractor();
            this.groupBoxStore = new System.Windows.Forms.GroupBox();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.radioButtonDataAll = new System.Windows.Forms.RadioButton();
            this.radioButtonDataRemainsOnly = new System.Windows.Forms.RadioButton();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.radioButtonFormatDbf = new System.Windows.Forms.RadioButton();
            this.textBoxDelimiter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.radioButtonFormatTxt = new System.Windows.Forms.RadioButton();
            this.buttonStart = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxStore.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // storeContractor
            // 
            this.storeContractor.ClosePlugin = false;
            this.storeContractor.ContractorId = null;
            this.storeContractor.DocumentTypeId = null;
            this.storeContractor.Location = new System.Drawing.Point(6, 18);
            this.storeContractor.Name = "storeContractor";
            this.storeContractor.NotContractorId = null;
            this.storeContractor.Size = new System.Drawing.Size(332, 51);
            this.storeContractor.StoreTypeCheckMode = ralraRex.CommonEx.Controls.StoreContractor.StoreTypeChecker.OnlyMain;
            this.storeContractor.TabIndex = 0;
            // 
            // groupBoxStore
            // 
            this.groupBoxStore.Controls.Add(this.storeContractor);
            this.groupBoxStore.Location = new System.Drawing.Point(276, 105);
            this.groupBoxStore.Name = "groupBoxStore";
            this.groupBoxStore.Size = new System.Drawing.Size(345, 75);
            this.groupBoxStore.TabIndex = 1;
            this.groupBoxStore.TabStop = false;
            this.groupBoxStore.Text = "Склад";
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.radioButtonDataAll);
            this.groupBoxData.Controls.Add(this.radioButtonDataRemainsOnly);
            this.groupBoxData.Location = new System.Drawing.Point(12, 105);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new System.Drawing.Size(256, 75);
            this.groupBoxData.TabIndex = 2;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Text = "Данные";
            // 
            // radioButtonDataAll
            // 
            this.radioButtonDataAll.AutoSize = true;
            this.radioButtonDataAll.Location = new System.Drawing.Point(19, 42);
            this.radioButtonDataAll.Name = "radioButtonDataAll";
            this.radioButtonDataAll.Size = new System.Drawing.Size(84, 17);
            this.radioButtonDataAll.TabIndex = 0;
            this.radioButtonDataAll.Text = "Все товары";
            this.toolTip.SetToolTip(this.radioButtonDataAll, "Выгружаются все позиции товаров по партии");
            this.radioButtonDataAll.UseVisualStyleBackColor = true;
            // 
            // radioButtonDataRemainsOnly
            // 
            this.radioButtonDataRemainsOnly.AutoSize = true;
            this.radioButtonDataRemainsOnly.Checked = true;
            this.radioButtonDataRemainsOnly.Location = new System.Drawing.Point(19, 19);
            this.radioButtonDataRemainsOnly.Name = "radioButtonDataRemainsOnly";
            this.radioButtonDataRemainsOnly.Size = new System.Drawing.Size(105, 17);
            this.radioButtonDataRemainsOnly.TabIndex = 0;
            this.radioButtonDataRemainsOnly.TabStop = true;
            this.radioButtonDataRemainsOnly.Text = "Только остатки";
            this.toolTip.SetToolTip(this.radioButtonDataRemainsOnly, "Выгружаются товары, у которых количество по партии на остатках больше нуля");
            this.radioButtonDataRemainsOnly.UseVisualStyleBackColor = true;
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.radioButtonFormatDbf);
            this.groupBoxFile.Controls.Add(this.textBoxDelimiter);
            this.groupBoxFile.Controls.Add(this.label1);
            this.groupBoxFile.Controls.Add(this.buttonSelectFile);
            this.groupBoxFile.Controls.Add(this.textBoxFileName);
            this.groupBoxFile.Controls.Add(this.radioButtonFormatTxt);
            this.groupBoxFile.Location = new System.Drawing.Point(12, 6);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(609, 93);
            this.groupBoxFile.TabIndex = 2;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Файл";
            // 
            // radioButtonFormatDbf
            // 
            this.radioButtonFormatDbf.AutoSize = true;
            this.radioButtonFormatDbf.Location = new System.Drawing.Point(308, 16);
            this.radioButtonFormatDbf.Name = "radioButtonFormatDbf";
            this.radioButtonFormatDbf.Size = new System.Drawing.Size(131, 17);
            this.radioButtonFormatDbf.TabIndex = 0;
            this.radioButtonFormatDbf.Text = "Файл dBase IV (*.dbf)";
            this.radioButtonFormatDbf.UseVisualStyleBackColor = true;
            this.radioButtonFormatDbf.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // textBoxDelimiter
            // 
            this.textBoxDelimiter.Location = new System.Drawing.Point(122, 38);
            this.textBoxDelimiter.MaxLength = 1;
            this.textBoxDelimiter.Name = "textBoxDelimiter";
            this.textBoxDelimiter.Size = new System.Drawing.Size(42, 20);
            this.textBoxDelimiter.TabIndex = 2;
            this.textBoxDelimiter.Text = ";";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Разделитель";
            // 
            // buttonSelectFile
            // 
            this.buttonSelectFile.Location = new System.Drawing.Point(578, 62);
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.Size = new System.Drawing.Size(24, 23);
            this.buttonSelectFile.TabIndex = 1;
            this.buttonSelectFile.Text = "...";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(6, 64);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new System.Drawing.Size(566, 20);
            this.textBoxFileName.TabIndex = 0;
            // 
            // radioButtonFormatTxt
            // 
            this.radioButtonFormatTxt.AutoSize = true;
            this.radioButtonFormatTxt.Checked = true;
            this.radioButtonFormatTxt.Location = new System.Drawing.Point(19, 15);
            this.radioButtonFormatTxt.Name = "radioButtonFormatTxt";
            this.radioButtonFormatTxt.Size = new System.Drawing.Size(137, 17);
            this.radioButtonFormatTxt.TabIndex = 0;
            this.radioButtonFormatTxt.TabStop = true;
            this.radioButtonFormatTxt.Text = "Текстовый файл (*.txt)";
            this.radioButtonFormatTxt.UseVisualStyleBackColor = true;
            this.radioButtonFormatTxt.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(248, 186);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(137, 23);
            this.buttonStart.TabIndex = 3;
            this.buttonStart.Text = "Начать экспорт";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "*.txt";
            this.saveFileDialog.Filter = "Текстовый файл (*.txt)|*.txt";
            // 
            // ExportOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 216);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.groupBoxData);
            this.Controls.Add(this.groupBoxFile);
            this.Controls.Add(this.groupBoxStore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportOptionsForm";
            this.Text = "Параметры экспорта данных инвентаризации";
            this.Load += new System.EventHandler(this.ExportOptionsForm_Load);
            this.groupBoxStore.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.groupBoxData.PerformLayout();
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ralraRex.CommonEx.Controls.StoreContractor storeContractor;
        private System.Windows.Forms.GroupBox groupBoxStore;
        private System.Windows.Forms.GroupBox groupBoxData;
        private System.Windows.Forms.GroupBox groupBoxFile;
        private System.Windows.Forms.RadioButton radioButtonDataRemainsOnly;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.TextBox textBoxDelimiter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonFormatDbf;
        private System.Windows.Forms.RadioButton radioButtonFormatTxt;
        private System.Windows.Forms.RadioButton radioButtonDataAll;
        private System.Windows.Forms.Button buttonSelectFile;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
