namespace ralraRex.UnifiedReferenceBook.Forms
{
    partial class EsExchangeForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EsExchangeForm));
            this.progressLabelItem = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.richTextLog = new System.Windows.Forms.RichTextBox();
            this.butFormClose = new System.Windows.Forms.Button();
            this.butExecExchangeSession = new System.Windows.Forms.Button();
            this.checkBox_Import = new System.Windows.Forms.CheckBox();
            this.checkBox_Export = new System.Windows.Forms.CheckBox();
            this.butStopExchangeSession = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // progressLabelItem
            // 
            this.progressLabelItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressLabelItem.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.progressLabelItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.progressLabelItem.ForeColor = System.Drawing.Color.Green;
            this.progressLabelItem.Location = new System.Drawing.Point(163, 234);
            this.progressLabelItem.Name = "progressLabelItem";
            this.progressLabelItem.Size = new System.Drawing.Size(571, 16);
            this.progressLabelItem.TabIndex = 33;
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(145, 192);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 32;
            this.pictureBox1.TabStop = false;
            // 
            // richTextLog
            // 
            this.richTextLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextLog.BackColor = System.Drawing.Color.White;
            this.richTextLog.Location = new System.Drawing.Point(163, 12);
            this.richTextLog.Name = "richTextLog";
            this.richTextLog.ReadOnly = true;
            this.richTextLog.Size = new System.Drawing.Size(571, 218);
            this.richTextLog.TabIndex = 30;
            this.richTextLog.Text = "";
            // 
            // butFormClose
            // 
            this.butFormClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butFormClose.Location = new System.Drawing.Point(633, 254);
            this.butFormClose.Name = "butFormClose";
            this.butFormClose.Size = new System.Drawing.Size(101, 35);
            this.butFormClose.TabIndex = 29;
            this.butFormClose.Text = "Закрыть";
            this.butFormClose.UseVisualStyleBackColor = true;
            this.butFormClose.Click += new System.EventHandler(this.butFormClose_Click);
            // 
            // butExecExchangeSession
            // 
            this.butExecExchangeSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butExecExchangeSession.Location = new System.Drawing.Point(12, 254);
            this.butExecExchangeSession.Name = "butExecExchangeSession";
            this.butExecExchangeSession.Size = new System.Drawing.Size(145, 35);
            this.butExecExchangeSession.TabIndex = 28;
            this.butExecExchangeSession.Text = "Запустить обмен";
            this.butExecExchangeSession.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.butExecExchangeSession.UseVisualStyleBackColor = true;
            this.butExecExchangeSession.Click += new System.EventHandler(this.butExecExchangeSession_Click);
            // 
            // checkBox_Import
            // 
            this.checkBox_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox_Import.AutoSize = true;
            this.checkBox_Import.Checked = true;
            this.checkBox_Import.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Import.Location = new System.Drawing.Point(12, 231);
            this.checkBox_Import.Name = "checkBox_Import";
            this.checkBox_Import.Size = new System.Drawing.Size(65, 17);
            this.checkBox_Import.TabIndex = 34;
            this.checkBox_Import.Text = "Импорт";
            this.checkBox_Import.UseVisualStyleBackColor = true;
            // 
            // checkBox_Export
            // 
            this.checkBox_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox_Export.AutoSize = true;
            this.checkBox_Export.Checked = true;
            this.checkBox_Export.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Export.Location = new System.Drawing.Point(12, 208);
            this.checkBox_Export.Name = "checkBox_Export";
            this.checkBox_Export.Size = new System.Drawing.Size(68, 17);
            this.checkBox_Export.TabIndex = 35;
            this.checkBox_Export.Text = "Экспорт";
            this.checkBox_Export.UseVisualStyleBackColor = true;
            // 
            // butStopExchangeSession
            // 
            this.butStopExchangeSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butStopExchangeSession.Location = new System.Drawing.Point(163, 253);
            this.butStopExchangeSession.Name = "butStopExchangeSession";
            this.butStopExchangeSession.Size = new System.Drawing.Size(117, 35);
            this.butStopExchangeSession.TabIndex = 36;
            this.butStopExchangeSession.Text = "Остановить обмен";
            this.butStopExchangeSession.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.butStopExchangeSession.UseVisualStyleBackColor = true;
            this.butStopExchangeSession.Click += new System.EventHandler(this.butStopExchangeSession_Click);
            // 
            // EsExchangeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(746, 301);
            this.Controls.Add(this.butStopExchangeSession);
            this.Controls.Add(this.checkBox_Export);
            this.Controls.Add(this.checkBox_Import);
            this.Controls.Add(this.progressLabelItem);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.richTextLog);
            this.Controls.Add(this.butFormClose);
            this.Controls.Add(this.butExecExchangeSession);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 340);
            this.Name = "EsExchangeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Обмен с ЕС...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EsExchangeForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EsExchangeForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label progressLabelItem;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RichTextBox richTextLog;
        private System.Windows.Forms.Button butFormClose;
        private System.Windows.Forms.Button butExecExchangeSession;
        private System.Windows.Forms.CheckBox checkBox_Import;
        private System.Windows.Forms.CheckBox checkBox_Export;
        private System.Windows.Forms.Button butStopExchangeSession;
    }
}
