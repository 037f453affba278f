namespace ralraRex.ImportExport
{
    partial class ImportGardeliaGoodsForm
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
            this.bLoad = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.tbFile = new System.Windows.Forms.TextBox();
            this.bFile = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gbImport = new System.Windows.Forms.GroupBox();
            this.bExport = new System.Windows.Forms.Button();
            this.сontractorSelect = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.label2 = new System.Windows.Forms.Label();
            this.gbImportSupplierCodes = new System.Windows.Forms.GroupBox();
            this.bImportCodes = new System.Windows.Forms.Button();
            this.tbCodesFile = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.gbImport.SuspendLayout();
            this.gbImportSupplierCodes.SuspendLayout();
            this.SuspendLayout();
            // 
            // bLoad
            // 
            this.bLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bLoad.Location = new System.Drawing.Point(366, 47);
            this.bLoad.Name = "bLoad";
            this.bLoad.Size = new System.Drawing.Size(129, 23);
            this.bLoad.TabIndex = 0;
            this.bLoad.Text = "Импорт справочника";
            this.bLoad.UseVisualStyleBackColor = true;
            this.bLoad.Click += new System.EventHandler(this.bLoad_Click);
            // 
            // bClose
            // 
            this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bClose.Location = new System.Drawing.Point(555, 210);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 1;
            this.bClose.Text = "Закрыть";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // tbFile
            // 
            this.tbFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.tbFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.tbFile.Location = new System.Drawing.Point(88, 21);
            this.tbFile.Name = "tbFile";
            this.tbFile.Size = new System.Drawing.Size(505, 20);
            this.tbFile.TabIndex = 2;
            // 
            // bFile
            // 
            this.bFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bFile.Location = new System.Drawing.Point(599, 19);
            this.bFile.Name = "bFile";
            this.bFile.Size = new System.Drawing.Size(31, 23);
            this.bFile.TabIndex = 3;
            this.bFile.Text = "...";
            this.bFile.UseVisualStyleBackColor = true;
            this.bFile.Click += new System.EventHandler(this.bFile_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Имя файла:";
            // 
            // gbImport
            // 
            this.gbImport.Controls.Add(this.bExport);
            this.gbImport.Controls.Add(this.tbFile);
            this.gbImport.Controls.Add(this.bLoad);
            this.gbImport.Controls.Add(this.label1);
            this.gbImport.Controls.Add(this.bFile);
            this.gbImport.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbImport.Location = new System.Drawing.Point(0, 0);
            this.gbImport.Name = "gbImport";
            this.gbImport.Size = new System.Drawing.Size(633, 76);
            this.gbImport.TabIndex = 5;
            this.gbImport.TabStop = false;
            this.gbImport.Text = "Импорт справочника / Экспорт изменений";
            // 
            // bExport
            // 
            this.bExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bExport.Location = new System.Drawing.Point(501, 47);
            this.bExport.Name = "bExport";
            this.bExport.Size = new System.Drawing.Size(129, 23);
            this.bExport.TabIndex = 5;
            this.bExport.Text = "Экспорт изменений";
            this.bExport.UseVisualStyleBackColor = true;
            this.bExport.Click += new System.EventHandler(this.bExport_Click);
            // 
            // сontractorSelect
            // 
            this.сontractorSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.сontractorSelect.ContractorName = "";
            this.сontractorSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.BeginText;
            this.сontractorSelect.IdContractor = ((long)(0));
            this.сontractorSelect.Location = new System.Drawing.Point(89, 19);
            this.сontractorSelect.Name = "сontractorSelect";
            this.сontractorSelect.Size = new System.Drawing.Size(503, 20);
            this.сontractorSelect.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Поставщик:";
            // 
            // gbImportSupplierCodes
            // 
            this.gbImportSupplierCodes.Controls.Add(this.bImportCodes);
            this.gbImportSupplierCodes.Controls.Add(this.tbCodesFile);
            this.gbImportSupplierCodes.Controls.Add(this.label3);
            this.gbImportSupplierCodes.Controls.Add(this.сontractorSelect);
            this.gbImportSupplierCodes.Controls.Add(this.button1);
            this.gbImportSupplierCodes.Controls.Add(this.label2);
            this.gbImportSupplierCodes.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbImportSupplierCodes.Location = new System.Drawing.Point(0, 76);
            this.gbImportSupplierCodes.Name = "gbImportSupplierCodes";
            this.gbImportSupplierCodes.Size = new System.Drawing.Size(633, 101);
            this.gbImportSupplierCodes.TabIndex = 8;
            this.gbImportSupplierCodes.TabStop = false;
            this.gbImportSupplierCodes.Text = "Импорт кодов поставщика";
            // 
            // bImportCodes
            // 
            this.bImportCodes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bImportCodes.Location = new System.Drawing.Point(455, 72);
            this.bImportCodes.Name = "bImportCodes";
            this.bImportCodes.Size = new System.Drawing.Size(175, 23);
            this.bImportCodes.TabIndex = 6;
            this.bImportCodes.Text = "Импорт кодов поставщика";
            this.bImportCodes.UseVisualStyleBackColor = true;
            this.bImportCodes.Click += new System.EventHandler(this.bImportCodes_Click);
            // 
            // tbCodesFile
            // 
            this.tbCodesFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCodesFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.tbCodesFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.tbCodesFile.Location = new System.Drawing.Point(88, 48);
            this.tbCodesFile.Name = "tbCodesFile";
            this.tbCodesFile.Size = new System.Drawing.Size(505, 20);
            this.tbCodesFile.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Имя файла:";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(599, 46);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(31, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ImportGardeliaGoodsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 236);
            this.Controls.Add(this.gbImportSupplierCodes);
            this.Controls.Add(this.gbImport);
            this.Controls.Add(this.bClose);
            this.MinimumSize = new System.Drawing.Size(388, 106);
            this.Name = "ImportGardeliaGoodsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Действия со справочниками ТЕСТФАРМ";
            this.gbImport.ResumeLayout(false);
            this.gbImport.PerformLayout();
            this.gbImportSupplierCodes.ResumeLayout(false);
            this.gbImportSupplierCodes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bLoad;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.TextBox tbFile;
        private System.Windows.Forms.Button bFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbImport;
        private System.Windows.Forms.Button bExport;
        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect сontractorSelect;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbImportSupplierCodes;
        private System.Windows.Forms.Button bImportCodes;
        private System.Windows.Forms.TextBox tbCodesFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
    }
}
