namespace ralraRex.ImportExport
{
    partial class UCImportFile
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
            this.labelCaption = new ralraRex.Controls.NewControls.ralraRexLabel();
            this.textFileName = new ralraRex.Controls.NewControls.ralraRexTextEdit();
            this.buttonOpenFile = new ralraRex.Controls.NewControls.ralraRexButton();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSize = true;
            this.labelCaption.Location = new System.Drawing.Point(3, 2);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(65, 13);
            this.labelCaption.TabIndex = 2;
            this.labelCaption.Text = "labelCaption";
            // 
            // textFileName
            // 
            this.textFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textFileName.BackColor = System.Drawing.SystemColors.Window;
            this.textFileName.DataMember = null;
            this.textFileName.EnterMoveNextControl = true;
            this.textFileName.Location = new System.Drawing.Point(3, 18);
            this.textFileName.Name = "textFileName";
            this.textFileName.NumericOnly = false;
            this.textFileName.ReadOnly = true;
            this.textFileName.Size = new System.Drawing.Size(326, 20);
            this.textFileName.TabIndex = 1;
            this.textFileName.Value = "";
            // 
            // buttonOpenFile
            // 
            this.buttonOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpenFile.Location = new System.Drawing.Point(335, 16);
            this.buttonOpenFile.Name = "buttonOpenFile";
            this.buttonOpenFile.Size = new System.Drawing.Size(31, 22);
            this.buttonOpenFile.TabIndex = 0;
            this.buttonOpenFile.Text = "...";
            this.buttonOpenFile.UseCompatibleTextRendering = true;
            this.buttonOpenFile.UseVisualStyleBackColor = true;
            this.buttonOpenFile.Click += new System.EventHandler(this.buttonOpenFile_Click);
            // 
            // UCImportFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textFileName);
            this.Controls.Add(this.buttonOpenFile);
            this.Controls.Add(this.labelCaption);
            this.Name = "UCImportFile";
            this.Size = new System.Drawing.Size(369, 43);
            this.Load += new System.EventHandler(this.UCImportFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ralraRex.Controls.NewControls.ralraRexLabel labelCaption;
        private ralraRex.Controls.NewControls.ralraRexTextEdit textFileName;
        private ralraRex.Controls.NewControls.ralraRexButton buttonOpenFile;
    }
}
