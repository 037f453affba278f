namespace ralraRex.Request.Client
{
    partial class FormExport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.buttonNext = new System.Windows.Forms.Button();
            this.gbExportType = new System.Windows.Forms.GroupBox();
            this.checkUnloadAllSupplierCodes = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.csContractor = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.lPriceName = new System.Windows.Forms.Label();
            this.tbPriceName = new System.Windows.Forms.TextBox();
            this.rbExport_eZakaz = new System.Windows.Forms.RadioButton();
            this.radioButtonGarterex = new System.Windows.Forms.RadioButton();
            this.rbExport_brareLix = new System.Windows.Forms.RadioButton();
            this.gbExportType.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonNext
            // 
            this.buttonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonNext.Location = new System.Drawing.Point(243, 166);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 5;
            this.buttonNext.Text = "Далее";
            this.buttonNext.UseVisualStyleBackColor = true;
            // 
            // gbExportType
            // 
            this.gbExportType.Controls.Add(this.checkUnloadAllSupplierCodes);
            this.gbExportType.Controls.Add(this.label1);
            this.gbExportType.Controls.Add(this.csContractor);
            this.gbExportType.Controls.Add(this.lPriceName);
            this.gbExportType.Controls.Add(this.tbPriceName);
            this.gbExportType.Controls.Add(this.rbExport_eZakaz);
            this.gbExportType.Controls.Add(this.radioButtonGarterex);
            this.gbExportType.Controls.Add(this.rbExport_brareLix);
            this.gbExportType.Location = new System.Drawing.Point(12, 12);
            this.gbExportType.Name = "gbExportType";
            this.gbExportType.Size = new System.Drawing.Size(306, 148);
            this.gbExportType.TabIndex = 4;
            this.gbExportType.TabStop = false;
            this.gbExportType.Text = "Формат экспорта";
            // 
            // checkUnloadAllSupplierCodes
            // 
            this.checkUnloadAllSupplierCodes.Location = new System.Drawing.Point(138, 10);
            this.checkUnloadAllSupplierCodes.Name = "checkUnloadAllSupplierCodes";
            this.checkUnloadAllSupplierCodes.Size = new System.Drawing.Size(158, 39);
            this.checkUnloadAllSupplierCodes.TabIndex = 8;
            this.checkUnloadAllSupplierCodes.Text = "Выгружать все коды товаров поставщика";
            this.checkUnloadAllSupplierCodes.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 111);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Контрагент";
            // 
            // csContractor
            // 
            this.csContractor.ContractorName = "";
            this.csContractor.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Combined;
            this.csContractor.Enabled = false;
            this.csContractor.IdContractor = ((long)(0));
            this.csContractor.Location = new System.Drawing.Point(91, 108);
            this.csContractor.Name = "csContractor";
            this.csContractor.Size = new System.Drawing.Size(205, 20);
            this.csContractor.TabIndex = 6;
            this.csContractor.UseEnterToOpenPlugin = true;
            this.csContractor.UseSpaceToOpenPlugin = true;
            this.csContractor.OnValueChanged += new System.EventHandler(this.csContractor_OnValueChanged);
            // 
            // lPriceName
            // 
            this.lPriceName.AutoSize = true;
            this.lPriceName.Location = new System.Drawing.Point(22, 62);
            this.lPriceName.Name = "lPriceName";
            this.lPriceName.Size = new System.Drawing.Size(99, 13);
            this.lPriceName.TabIndex = 3;
            this.lPriceName.Text = "Название прайса:";
            // 
            // tbPriceName
            // 
            this.tbPriceName.Enabled = false;
            this.tbPriceName.Location = new System.Drawing.Point(138, 59);
            this.tbPriceName.Name = "tbPriceName";
            this.tbPriceName.Size = new System.Drawing.Size(158, 20);
            this.tbPriceName.TabIndex = 2;
            // 
            // rbExport_eZakaz
            // 
            this.rbExport_eZakaz.AutoSize = true;
            this.rbExport_eZakaz.Location = new System.Drawing.Point(6, 42);
            this.rbExport_eZakaz.Name = "rbExport_eZakaz";
            this.rbExport_eZakaz.Size = new System.Drawing.Size(115, 17);
            this.rbExport_eZakaz.TabIndex = 1;
            this.rbExport_eZakaz.Text = "Экспорт в eZakaz";
            this.rbExport_eZakaz.UseVisualStyleBackColor = true;
            this.rbExport_eZakaz.CheckedChanged += new System.EventHandler(this.rbExport_eZakaz_CheckedChanged);
            // 
            // radioButtonGarterex
            // 
            this.radioButtonGarterex.AutoSize = true;
            this.radioButtonGarterex.Location = new System.Drawing.Point(6, 85);
            this.radioButtonGarterex.Name = "radioButtonGarterex";
            this.radioButtonGarterex.Size = new System.Drawing.Size(160, 17);
            this.radioButtonGarterex.TabIndex = 0;
            this.radioButtonGarterex.Text = "Экспорт в GARTEREX-заказ";
            this.radioButtonGarterex.UseVisualStyleBackColor = true;
            this.radioButtonGarterex.CheckedChanged += new System.EventHandler(this.radioButtonGarterex_CheckedChanged);
            // 
            // rbExport_brareLix
            // 
            this.rbExport_brareLix.AutoSize = true;
            this.rbExport_brareLix.Checked = true;
            this.rbExport_brareLix.Location = new System.Drawing.Point(6, 19);
            this.rbExport_brareLix.Name = "rbExport_brareLix";
            this.rbExport_brareLix.Size = new System.Drawing.Size(109, 17);
            this.rbExport_brareLix.TabIndex = 0;
            this.rbExport_brareLix.TabStop = true;
            this.rbExport_brareLix.Text = "Экспорт в brareLix";
            this.rbExport_brareLix.UseVisualStyleBackColor = true;
            this.rbExport_brareLix.CheckedChanged += new System.EventHandler(this.rbExport_brareLix_CheckedChanged);
            // 
            // FormExport
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 201);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.gbExportType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Выберите формат экспорта";
            this.gbExportType.ResumeLayout(false);
            this.gbExportType.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.GroupBox gbExportType;
        private System.Windows.Forms.Label lPriceName;
        private System.Windows.Forms.TextBox tbPriceName;
        private System.Windows.Forms.RadioButton rbExport_eZakaz;
        private System.Windows.Forms.RadioButton rbExport_brareLix;
        private System.Windows.Forms.RadioButton radioButtonGarterex;
        private System.Windows.Forms.Label label1;
        private Dictionary.Client.DictionaryControl.ucContractorSelect csContractor;
        private System.Windows.Forms.CheckBox checkUnloadAllSupplierCodes;
    }
}
