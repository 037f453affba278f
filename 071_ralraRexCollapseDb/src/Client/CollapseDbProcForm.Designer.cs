using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.CollapseDb.Client
{
	partial class CollapseDbProcForm
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.butExecCollapseDb = new System.Windows.Forms.Button();
            this.butFormClose = new System.Windows.Forms.Button();
            this.cbCollapseReplication = new System.Windows.Forms.CheckBox();
            this.cbRebuildIndex = new System.Windows.Forms.CheckBox();
            this.cbShrinkDb = new System.Windows.Forms.CheckBox();
            this.richTextLog = new System.Windows.Forms.RichTextBox();
            this.cbBackUpDb = new System.Windows.Forms.CheckBox();
            this.tbBackupPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.butGetPath = new System.Windows.Forms.Button();
            this.progressLabelItem = new System.Windows.Forms.Label();
            this.progressBarItem = new System.Windows.Forms.ProgressBar();
            this.butCancelCollapseDb = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // butExecCollapseDb
            // 
            this.butExecCollapseDb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butExecCollapseDb.Location = new System.Drawing.Point(12, 159);
            this.butExecCollapseDb.Name = "butExecCollapseDb";
            this.butExecCollapseDb.Size = new System.Drawing.Size(214, 43);
            this.butExecCollapseDb.TabIndex = 0;
            this.butExecCollapseDb.Text = "Отработать свертку БД";
            this.butExecCollapseDb.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.butExecCollapseDb.UseVisualStyleBackColor = true;
            this.butExecCollapseDb.Click += new System.EventHandler(this.butExecCollapseDb_Click);
            // 
            // butFormClose
            // 
            this.butFormClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butFormClose.Location = new System.Drawing.Point(748, 213);
            this.butFormClose.Name = "butFormClose";
            this.butFormClose.Size = new System.Drawing.Size(75, 36);
            this.butFormClose.TabIndex = 1;
            this.butFormClose.Text = "Закрыть";
            this.butFormClose.UseVisualStyleBackColor = true;
            this.butFormClose.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // cbCollapseReplication
            // 
            this.cbCollapseReplication.AutoSize = true;
            this.cbCollapseReplication.Location = new System.Drawing.Point(12, 90);
            this.cbCollapseReplication.Name = "cbCollapseReplication";
            this.cbCollapseReplication.Size = new System.Drawing.Size(185, 17);
            this.cbCollapseReplication.TabIndex = 2;
            this.cbCollapseReplication.Text = "Запустить свертку Репликации";
            this.cbCollapseReplication.UseVisualStyleBackColor = true;
            // 
            // cbRebuildIndex
            // 
            this.cbRebuildIndex.AutoSize = true;
            this.cbRebuildIndex.Location = new System.Drawing.Point(12, 113);
            this.cbRebuildIndex.Name = "cbRebuildIndex";
            this.cbRebuildIndex.Size = new System.Drawing.Size(206, 17);
            this.cbRebuildIndex.TabIndex = 3;
            this.cbRebuildIndex.Text = "Запустить перестроение  индексов";
            this.cbRebuildIndex.UseVisualStyleBackColor = true;
            // 
            // cbShrinkDb
            // 
            this.cbShrinkDb.AutoSize = true;
            this.cbShrinkDb.Location = new System.Drawing.Point(12, 136);
            this.cbShrinkDb.Name = "cbShrinkDb";
            this.cbShrinkDb.Size = new System.Drawing.Size(139, 17);
            this.cbShrinkDb.TabIndex = 4;
            this.cbShrinkDb.Text = "Запустить \"Шринк\" бд";
            this.cbShrinkDb.UseVisualStyleBackColor = true;
            // 
            // richTextLog
            // 
            this.richTextLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextLog.BackColor = System.Drawing.Color.White;
            this.richTextLog.Location = new System.Drawing.Point(232, 11);
            this.richTextLog.Name = "richTextLog";
            this.richTextLog.Size = new System.Drawing.Size(591, 191);
            this.richTextLog.TabIndex = 9;
            this.richTextLog.Text = "";
            // 
            // cbBackUpDb
            // 
            this.cbBackUpDb.AutoSize = true;
            this.cbBackUpDb.Location = new System.Drawing.Point(12, 13);
            this.cbBackUpDb.Name = "cbBackUpDb";
            this.cbBackUpDb.Size = new System.Drawing.Size(181, 17);
            this.cbBackUpDb.TabIndex = 10;
            this.cbBackUpDb.Text = "Создать Резервную копию БД";
            this.cbBackUpDb.UseVisualStyleBackColor = true;
            // 
            // tbBackupPath
            // 
            this.tbBackupPath.Location = new System.Drawing.Point(29, 50);
            this.tbBackupPath.Name = "tbBackupPath";
            this.tbBackupPath.Size = new System.Drawing.Size(171, 20);
            this.tbBackupPath.TabIndex = 11;
            this.tbBackupPath.Text = "d:\\Temp\\";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Папка для файла резервной копии бд";
            // 
            // butGetPath
            // 
            this.butGetPath.Location = new System.Drawing.Point(202, 49);
            this.butGetPath.Name = "butGetPath";
            this.butGetPath.Size = new System.Drawing.Size(24, 22);
            this.butGetPath.TabIndex = 13;
            this.butGetPath.Text = "...";
            this.butGetPath.UseVisualStyleBackColor = true;
            this.butGetPath.Click += new System.EventHandler(this.butGetPath_Click);
            // 
            // progressLabelItem
            // 
            this.progressLabelItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressLabelItem.Location = new System.Drawing.Point(12, 215);
            this.progressLabelItem.Name = "progressLabelItem";
            this.progressLabelItem.Size = new System.Drawing.Size(724, 15);
            this.progressLabelItem.TabIndex = 14;
            // 
            // progressBarItem
            // 
            this.progressBarItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarItem.Location = new System.Drawing.Point(11, 234);
            this.progressBarItem.Name = "progressBarItem";
            this.progressBarItem.Size = new System.Drawing.Size(725, 15);
            this.progressBarItem.TabIndex = 15;
            // 
            // butCancelCollapseDb
            // 
            this.butCancelCollapseDb.Location = new System.Drawing.Point(202, 134);
            this.butCancelCollapseDb.Name = "butCancelCollapseDb";
            this.butCancelCollapseDb.Size = new System.Drawing.Size(24, 20);
            this.butCancelCollapseDb.TabIndex = 16;
            this.butCancelCollapseDb.UseVisualStyleBackColor = true;
            this.butCancelCollapseDb.Visible = false;
            this.butCancelCollapseDb.Click += new System.EventHandler(this.butCancelCollapseDb_Click);
            // 
            // CollapseDbProcForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(835, 261);
            this.Controls.Add(this.butCancelCollapseDb);
            this.Controls.Add(this.progressBarItem);
            this.Controls.Add(this.progressLabelItem);
            this.Controls.Add(this.butGetPath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbBackupPath);
            this.Controls.Add(this.cbBackUpDb);
            this.Controls.Add(this.richTextLog);
            this.Controls.Add(this.cbShrinkDb);
            this.Controls.Add(this.cbRebuildIndex);
            this.Controls.Add(this.cbCollapseReplication);
            this.Controls.Add(this.butFormClose);
            this.Controls.Add(this.butExecCollapseDb);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "CollapseDbProcForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Свертка БД:  Отработка";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CollapseDbProcForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        private Button butExecCollapseDb;
        private Button butFormClose;
        private CheckBox cbCollapseReplication;
        private IContainer components;
        private CheckBox cbRebuildIndex;
        private CheckBox cbShrinkDb;
        private RichTextBox richTextLog;
        private CheckBox cbBackUpDb;
        private TextBox tbBackupPath;
        private Label label1;
        private Button butGetPath;
        private Label progressLabelItem;
        private ProgressBar progressBarItem;
        private Button butCancelCollapseDb;
        private FolderBrowserDialog folderBrowserDialog1;
    }
}
