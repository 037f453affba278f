using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.AssortmentPlanCorrection
{
    partial class AssortmentPlanCorrectionForm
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
            this.cContractor = new ucContractorSelect();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cSupplier = new ucContractorSelect();
            this.cPercent = new System.Windows.Forms.NumericUpDown();
            this.cImportantPercent = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cPercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cImportantPercent)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Location = new System.Drawing.Point(0, 122);
            this.panelButtons.Size = new System.Drawing.Size(470, 36);
            // 
            // cContractor
            // 
            this.cContractor.ContractorName = "";
            this.cContractor.ELikeTextOption = ELikeTextOption.None;
            this.cContractor.FocusAfterSelectEntity = true;
            this.cContractor.IdContractor = 0;
            this.cContractor.Location = new System.Drawing.Point(142, 9);
            this.cContractor.Name = "cContractor";
            this.cContractor.Size = new System.Drawing.Size(265, 20);
            this.cContractor.TabIndex = 1;
            this.cContractor.UseEnterToOpenPlugin = true;
            this.cContractor.UseSpaceToOpenPlugin = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "АУ:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Поставщик:";
            // 
            // cSupplier
            // 
            this.cSupplier.ContractorName = "";
            this.cSupplier.ELikeTextOption = ELikeTextOption.None;
            this.cSupplier.FocusAfterSelectEntity = true;
            this.cSupplier.IdContractor = 0;
            this.cSupplier.Location = new System.Drawing.Point(142, 35);
            this.cSupplier.Name = "cSupplier";
            this.cSupplier.Size = new System.Drawing.Size(265, 20);
            this.cSupplier.TabIndex = 4;
            this.cSupplier.UseEnterToOpenPlugin = true;
            this.cSupplier.UseSpaceToOpenPlugin = true;
            // 
            // cPercent
            // 
            this.cPercent.DecimalPlaces = 2;
            this.cPercent.Location = new System.Drawing.Point(142, 61);
            this.cPercent.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.cPercent.Name = "cPercent";
            this.cPercent.Size = new System.Drawing.Size(120, 20);
            this.cPercent.TabIndex = 5;
            // 
            // cImportantPercent
            // 
            this.cImportantPercent.DecimalPlaces = 2;
            this.cImportantPercent.Location = new System.Drawing.Point(142, 87);
            this.cImportantPercent.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.cImportantPercent.Name = "cImportantPercent";
            this.cImportantPercent.Size = new System.Drawing.Size(120, 20);
            this.cImportantPercent.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(109, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Корректировка ЖВ:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(124, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Корректировка не ЖВ:";
            // 
            // AssortmentPlanCorrectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 158);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cImportantPercent);
            this.Controls.Add(this.cPercent);
            this.Controls.Add(this.cSupplier);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cContractor);
            this.Controls.Add(this.label4);
            this.Name = "AssortmentPlanCorrectionForm";
            this.Text = "Корректировка цен поставщиков";
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.panelButtons, 0);
            this.Controls.SetChildIndex(this.cContractor, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cSupplier, 0);
            this.Controls.SetChildIndex(this.cPercent, 0);
            this.Controls.SetChildIndex(this.cImportantPercent, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.cPercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cImportantPercent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ucContractorSelect cContractor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ucContractorSelect cSupplier;
        private System.Windows.Forms.NumericUpDown cPercent;
        private System.Windows.Forms.NumericUpDown cImportantPercent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
