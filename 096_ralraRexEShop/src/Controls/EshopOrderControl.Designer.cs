namespace ralraRex.EShop.Controls
{
    partial class EshopOrderControl
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.ctxtBarcodeEshopOrder = new ralraRex.CommonEx.Controls.CueTextBox();
            this.SuspendLayout();
            // 
            // ctxtBarcodeEshopOrder
            // 
            this.ctxtBarcodeEshopOrder.Cue = "Штрихкод заказа...";
            this.ctxtBarcodeEshopOrder.Location = new System.Drawing.Point(10, 4);
            this.ctxtBarcodeEshopOrder.Margin = new System.Windows.Forms.Padding(4);
            this.ctxtBarcodeEshopOrder.Name = "ctxtBarcodeEshopOrder";
            this.ctxtBarcodeEshopOrder.Size = new System.Drawing.Size(259, 22);
            this.ctxtBarcodeEshopOrder.TabIndex = 1;
            this.ctxtBarcodeEshopOrder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctxtBarcodeEshopOrder_KeyDown);
            // 
            // EshopOrderControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctxtBarcodeEshopOrder);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "EshopOrderControl";
            this.Size = new System.Drawing.Size(279, 32);
            this.Load += new System.EventHandler(this.EshopOrderControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ralraRex.CommonEx.Controls.CueTextBox ctxtBarcodeEshopOrder;
    }
}
