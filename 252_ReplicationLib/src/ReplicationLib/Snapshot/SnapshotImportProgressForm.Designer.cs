namespace ReplicationLib.Snapshot
{
    partial class SnapshotImportProgressForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnapshotImportProgressForm));
            this.progressLabelItem = new System.Windows.Forms.Label();
            this.progressBarItem = new System.Windows.Forms.ProgressBar();
            this.richTextLog = new System.Windows.Forms.RichTextBox();
            this.butFormClose = new System.Windows.Forms.Button();
            this.butExecImportSnapshotSession = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxSnapshotFileName = new System.Windows.Forms.TextBox();
            this.butOpenFile = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // progressLabelItem
            // 
            this.progressLabelItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressLabelItem.Location = new System.Drawing.Point(3, 244);
            this.progressLabelItem.Name = "progressLabelItem";
            this.progressLabelItem.Size = new System.Drawing.Size(773, 15);
            this.progressLabelItem.TabIndex = 27;
            // 
            // progressBarItem
            // 
            this.progressBarItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarItem.Location = new System.Drawing.Point(6, 263);
            this.progressBarItem.Name = "progressBarItem";
            this.progressBarItem.Size = new System.Drawing.Size(771, 13);
            this.progressBarItem.TabIndex = 25;
            // 
            // richTextLog
            // 
            this.richTextLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextLog.BackColor = System.Drawing.Color.White;
            this.richTextLog.Location = new System.Drawing.Point(223, 54);
            this.richTextLog.Name = "richTextLog";
            this.richTextLog.Size = new System.Drawing.Size(555, 176);
            this.richTextLog.TabIndex = 24;
            this.richTextLog.Text = "";
            // 
            // butFormClose
            // 
            this.butFormClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butFormClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butFormClose.Location = new System.Drawing.Point(677, 280);
            this.butFormClose.Name = "butFormClose";
            this.butFormClose.Size = new System.Drawing.Size(101, 35);
            this.butFormClose.TabIndex = 23;
            this.butFormClose.Text = "Закрыть";
            this.butFormClose.UseVisualStyleBackColor = true;
            // 
            // butExecImportSnapshotSession
            // 
            this.butExecImportSnapshotSession.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butExecImportSnapshotSession.Location = new System.Drawing.Point(6, 280);
            this.butExecImportSnapshotSession.Name = "butExecImportSnapshotSession";
            this.butExecImportSnapshotSession.Size = new System.Drawing.Size(232, 35);
            this.butExecImportSnapshotSession.TabIndex = 22;
            this.butExecImportSnapshotSession.Text = "Загрузить файл начальной выгрузки";
            this.butExecImportSnapshotSession.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.butExecImportSnapshotSession.UseVisualStyleBackColor = true;
            this.butExecImportSnapshotSession.Click += new System.EventHandler(this.butExecImportSnapshotSession_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ReplicationLib.Properties.Resources._7e0c8e9e7a5f4ca0abb0e8c6c2f0ae10;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(6, 54);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(211, 173);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 26;
            this.pictureBox1.TabStop = false;
            // 
            // textBoxSnapshotFileName
            // 
            this.textBoxSnapshotFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSnapshotFileName.Location = new System.Drawing.Point(6, 28);
            this.textBoxSnapshotFileName.Name = "textBoxSnapshotFileName";
            this.textBoxSnapshotFileName.ReadOnly = true;
            this.textBoxSnapshotFileName.Size = new System.Drawing.Size(740, 20);
            this.textBoxSnapshotFileName.TabIndex = 28;
            // 
            // butOpenFile
            // 
            this.butOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butOpenFile.Location = new System.Drawing.Point(750, 27);
            this.butOpenFile.Name = "butOpenFile";
            this.butOpenFile.Size = new System.Drawing.Size(26, 21);
            this.butOpenFile.TabIndex = 29;
            this.butOpenFile.Text = "...";
            this.butOpenFile.UseVisualStyleBackColor = true;
            this.butOpenFile.Click += new System.EventHandler(this.butOpenFile_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Файл начальной выгрузки:";
            // 
            // SnapshotImportProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 321);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butOpenFile);
            this.Controls.Add(this.textBoxSnapshotFileName);
            this.Controls.Add(this.progressLabelItem);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.progressBarItem);
            this.Controls.Add(this.richTextLog);
            this.Controls.Add(this.butFormClose);
            this.Controls.Add(this.butExecImportSnapshotSession);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 360);
            this.Name = "SnapshotImportProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Загрузка файла начальной выгрузки...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SnapshotImportProgressForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label progressLabelItem;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ProgressBar progressBarItem;
        private System.Windows.Forms.RichTextBox richTextLog;
        private System.Windows.Forms.Button butFormClose;
        private System.Windows.Forms.Button butExecImportSnapshotSession;
        private System.Windows.Forms.TextBox textBoxSnapshotFileName;
        private System.Windows.Forms.Button butOpenFile;
        private System.Windows.Forms.Label label1;
    }
}
