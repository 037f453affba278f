using ralraRex.CommonEx.Controls;

namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmLOTOCards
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
            this.tbContainer = new System.Windows.Forms.TabControl();
            this.lblCaption = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtBarcode = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.SuspendLayout();
            // 
            // tbContainer
            // 
            this.tbContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbContainer.Location = new System.Drawing.Point(4, 49);
            this.tbContainer.Name = "tbContainer";
            this.tbContainer.SelectedIndex = 0;
            this.tbContainer.Size = new System.Drawing.Size(910, 411);
            this.tbContainer.TabIndex = 0;
            this.tbContainer.SelectedIndexChanged += new System.EventHandler(this.tbContainer_SelectedIndexChanged);
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCaption.Location = new System.Drawing.Point(5, 29);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(212, 16);
            this.lblCaption.TabIndex = 1;
            this.lblCaption.Text = "Список сопутствующих товаров";
            // 
            // txtBarcode
            // 
            this.txtBarcode.AutoValidating = false;
            this.txtBarcode.BarcodeType = BarcodeType.Ean13;
            this.txtBarcode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtBarcode.Location = new System.Drawing.Point(43, 6);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.SendDataRecivedOnEnter = true;
            this.txtBarcode.Size = new System.Drawing.Size(225, 22);
            this.txtBarcode.TabIndex = 2;
            this.txtBarcode.UseBarcodeValidation = false;
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(5, 9);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(32, 16);
            this.armLabel1.TabIndex = 1;
            this.armLabel1.Text = "ШК:";
            // 
            // FrmLOTOCards
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(916, 504);
            this.Controls.Add(this.txtBarcode);
            this.Controls.Add(this.armLabel1);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.tbContainer);
            this.Name = "FrmLOTOCards";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Карты ЛОТО";
            this.Load += new System.EventHandler(this.FrmLOTOCards_Load);
            this.Controls.SetChildIndex(this.tbContainer, 0);
            this.Controls.SetChildIndex(this.lblCaption, 0);
            this.Controls.SetChildIndex(this.armLabel1, 0);
            this.Controls.SetChildIndex(this.txtBarcode, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tbContainer;
        private ralraRex.ARMCommon.Controls.ARMLabel lblCaption;
        private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox txtBarcode;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel1;
    }
}
