namespace ralraRex.Dictionary.Client
{
    partial class SeriesEditControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.flowLayoutPanelLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.labelSeriesNumber = new System.Windows.Forms.Label();
            this.labelBestBefore = new System.Windows.Forms.Label();
            this.labelCertified = new System.Windows.Forms.Label();
            this.flowLayoutPanelRight = new System.Windows.Forms.FlowLayoutPanel();
            this.textSeriesNumber = new System.Windows.Forms.TextBox();
            this.dateBestBefore = new DevExpress.XtraEditors.DateEdit();
            this.dateCerified = new DevExpress.XtraEditors.DateEdit();
            this.flowLayoutPanelLeft.SuspendLayout();
            this.flowLayoutPanelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateBestBefore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCerified.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanelLeft
            // 
            this.flowLayoutPanelLeft.Controls.Add(this.labelSeriesNumber);
            this.flowLayoutPanelLeft.Controls.Add(this.labelBestBefore);
            this.flowLayoutPanelLeft.Controls.Add(this.labelCertified);
            this.flowLayoutPanelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.flowLayoutPanelLeft.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelLeft.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelLeft.Name = "flowLayoutPanelLeft";
            this.flowLayoutPanelLeft.Size = new System.Drawing.Size(119, 86);
            this.flowLayoutPanelLeft.TabIndex = 0;
            // 
            // labelSeriesNumber
            // 
            this.labelSeriesNumber.AutoSize = true;
            this.labelSeriesNumber.Location = new System.Drawing.Point(0, 0);
            this.labelSeriesNumber.Margin = new System.Windows.Forms.Padding(0);
            this.labelSeriesNumber.Name = "labelSeriesNumber";
            this.labelSeriesNumber.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.labelSeriesNumber.Size = new System.Drawing.Size(77, 21);
            this.labelSeriesNumber.TabIndex = 5;
            this.labelSeriesNumber.Text = "Номер серии:";
            this.labelSeriesNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBestBefore
            // 
            this.labelBestBefore.AutoSize = true;
            this.labelBestBefore.Location = new System.Drawing.Point(3, 21);
            this.labelBestBefore.Name = "labelBestBefore";
            this.labelBestBefore.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.labelBestBefore.Size = new System.Drawing.Size(84, 25);
            this.labelBestBefore.TabIndex = 6;
            this.labelBestBefore.Text = "Срок годности:";
            this.labelBestBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCertified
            // 
            this.labelCertified.AutoSize = true;
            this.labelCertified.Location = new System.Drawing.Point(3, 46);
            this.labelCertified.Name = "labelCertified";
            this.labelCertified.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.labelCertified.Size = new System.Drawing.Size(112, 25);
            this.labelCertified.TabIndex = 7;
            this.labelCertified.Text = "Дата сертификации:";
            this.labelCertified.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flowLayoutPanelRight
            // 
            this.flowLayoutPanelRight.Controls.Add(this.textSeriesNumber);
            this.flowLayoutPanelRight.Controls.Add(this.dateBestBefore);
            this.flowLayoutPanelRight.Controls.Add(this.dateCerified);
            this.flowLayoutPanelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelRight.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelRight.Location = new System.Drawing.Point(119, 0);
            this.flowLayoutPanelRight.Name = "flowLayoutPanelRight";
            this.flowLayoutPanelRight.Size = new System.Drawing.Size(145, 86);
            this.flowLayoutPanelRight.TabIndex = 1;
            // 
            // textSeriesNumber
            // 
            this.textSeriesNumber.Location = new System.Drawing.Point(3, 3);
            this.textSeriesNumber.Name = "textSeriesNumber";
            this.textSeriesNumber.Size = new System.Drawing.Size(137, 20);
            this.textSeriesNumber.TabIndex = 6;
            // 
            // dateBestBefore
            // 
            this.dateBestBefore.EditValue = new System.DateTime(2006, 4, 12, 0, 0, 0, 0);
            this.dateBestBefore.Location = new System.Drawing.Point(3, 29);
            this.dateBestBefore.Name = "dateBestBefore";
            this.dateBestBefore.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateBestBefore.Size = new System.Drawing.Size(81, 22);
            this.dateBestBefore.TabIndex = 7;
            // 
            // dateCerified
            // 
            this.dateCerified.EditValue = new System.DateTime(2006, 4, 12, 0, 0, 0, 0);
            this.dateCerified.Location = new System.Drawing.Point(3, 57);
            this.dateCerified.Name = "dateCerified";
            this.dateCerified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateCerified.Size = new System.Drawing.Size(81, 22);
            this.dateCerified.TabIndex = 9;
            // 
            // SeriesEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanelRight);
            this.Controls.Add(this.flowLayoutPanelLeft);
            this.Name = "SeriesEditControl";
            this.Size = new System.Drawing.Size(264, 86);
            this.flowLayoutPanelLeft.ResumeLayout(false);
            this.flowLayoutPanelLeft.PerformLayout();
            this.flowLayoutPanelRight.ResumeLayout(false);
            this.flowLayoutPanelRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateBestBefore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCerified.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelLeft;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelRight;
        private System.Windows.Forms.Label labelSeriesNumber;
        private System.Windows.Forms.Label labelBestBefore;
        private System.Windows.Forms.Label labelCertified;
        private System.Windows.Forms.TextBox textSeriesNumber;
        private DevExpress.XtraEditors.DateEdit dateBestBefore;
        private DevExpress.XtraEditors.DateEdit dateCerified;
    }
}
