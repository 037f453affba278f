namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmChainStock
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
            this.tbSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.btnRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
            this.armGroupBox1 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.gridChainStock = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.armGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSearch
            // 
            this.tbSearch.AutoValidating = false;
            this.tbSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.All;
            this.tbSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbSearch.Location = new System.Drawing.Point(6, 14);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.SendDataRecivedOnEnter = true;
            this.tbSearch.Size = new System.Drawing.Size(430, 22);
            this.tbSearch.TabIndex = 0;
            this.tbSearch.UseBarcodeValidation = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnRefresh.Image = ralraRex.ARMCasherNew.Properties.Resources.mn16_refresh;
            this.btnRefresh.Location = new System.Drawing.Point(451, 15);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(121, 28);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Обновить F5";
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRefresh.UseVisualStyleBackColor = true;
            // 
            // armGroupBox1
            // 
            this.armGroupBox1.Controls.Add(this.tbSearch);
            this.armGroupBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armGroupBox1.Location = new System.Drawing.Point(4, 4);
            this.armGroupBox1.Name = "armGroupBox1";
            this.armGroupBox1.Size = new System.Drawing.Size(441, 44);
            this.armGroupBox1.TabIndex = 3;
            this.armGroupBox1.TabStop = false;
            this.armGroupBox1.Text = "Поиск";
            // 
            // gridChainStock
            // 
            this.gridChainStock.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridChainStock.ApplyMarginSortByDefault = false;
            this.gridChainStock.DataSource = null;
            this.gridChainStock.Location = new System.Drawing.Point(4, 64);
            this.gridChainStock.Mnemocode = "CHAIN_STOCK";
            this.gridChainStock.Name = "gridChainStock";
            this.gridChainStock.ObjectList = null;
            this.gridChainStock.SearchingEnabled = false;
            this.gridChainStock.Size = new System.Drawing.Size(998, 397);
            this.gridChainStock.TabIndex = 4;
            // 
            // FrmChainStock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1002, 510);
            this.Controls.Add(this.gridChainStock);
            this.Controls.Add(this.armGroupBox1);
            this.Controls.Add(this.btnRefresh);
            this.Name = "FrmChainStock";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Остатки в аптечной сети";
            this.Controls.SetChildIndex(this.btnRefresh, 0);
            this.Controls.SetChildIndex(this.armGroupBox1, 0);
            this.Controls.SetChildIndex(this.gridChainStock, 0);
            this.armGroupBox1.ResumeLayout(false);
            this.armGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox tbSearch;
        private ralraRex.ARMCommon.Controls.ARMButton btnRefresh;
        private ralraRex.ARMCommon.Controls.ARMGroupBox armGroupBox1;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl gridChainStock;
    }
}
