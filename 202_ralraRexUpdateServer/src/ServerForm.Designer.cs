using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.UpdateServer
{
	partial class ServerForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ServerForm));
			this.panel5 = new System.Windows.Forms.Panel();
			this.scMain = new System.Windows.Forms.SplitContainer();
			this.tvServer = new System.Windows.Forms.TreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.bLog = new System.Windows.Forms.Button();
			this.bClients = new System.Windows.Forms.Button();
			this.lSelectedNode = new System.Windows.Forms.Label();
			this.bSettings = new System.Windows.Forms.Button();
			this.updateStatusStrip = new System.Windows.Forms.StatusStrip();
			this.busyStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.busyStatusBar = new System.Windows.Forms.ToolStripProgressBar();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
			this.scMain.Panel1.SuspendLayout();
			this.scMain.SuspendLayout();
			this.panel1.SuspendLayout();
			this.updateStatusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.scMain);
			this.panel5.Controls.Add(this.panel1);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(784, 561);
			this.panel5.TabIndex = 11;
			// 
			// scMain
			// 
			this.scMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.scMain.Location = new System.Drawing.Point(0, 41);
			this.scMain.Name = "scMain";
			// 
			// scMain.Panel1
			// 
			this.scMain.Panel1.Controls.Add(this.tvServer);
			this.scMain.Size = new System.Drawing.Size(784, 495);
			this.scMain.SplitterDistance = 234;
			this.scMain.TabIndex = 1;
			// 
			// tvServer
			// 
			this.tvServer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvServer.FullRowSelect = true;
			this.tvServer.HideSelection = false;
			this.tvServer.Location = new System.Drawing.Point(0, 0);
			this.tvServer.Name = "tvServer";
			this.tvServer.ShowNodeToolTips = true;
			this.tvServer.Size = new System.Drawing.Size(234, 495);
			this.tvServer.TabIndex = 0;
			this.tvServer.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvServer_BeforeCollapse);
			this.tvServer.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvServer_AfterSelect);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.bLog);
			this.panel1.Controls.Add(this.bClients);
			this.panel1.Controls.Add(this.lSelectedNode);
			this.panel1.Controls.Add(this.bSettings);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(784, 41);
			this.panel1.TabIndex = 0;
			// 
			// bLog
			// 
			this.bLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bLog.Location = new System.Drawing.Point(524, 3);
			this.bLog.Name = "bLog";
			this.bLog.Size = new System.Drawing.Size(75, 23);
			this.bLog.TabIndex = 0;
			this.bLog.Text = "Журнал";
			this.bLog.UseVisualStyleBackColor = true;
			this.bLog.Click += new System.EventHandler(this.bLog_Click);
			// 
			// bClients
			// 
			this.bClients.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bClients.Location = new System.Drawing.Point(605, 3);
			this.bClients.Name = "bClients";
			this.bClients.Size = new System.Drawing.Size(86, 23);
			this.bClients.TabIndex = 1;
			this.bClients.Text = "Подключения";
			this.bClients.UseVisualStyleBackColor = true;
			this.bClients.Click += new System.EventHandler(this.bClients_Click);
			// 
			// lSelectedNode
			// 
			this.lSelectedNode.AutoSize = true;
			this.lSelectedNode.Dock = System.Windows.Forms.DockStyle.Left;
			this.lSelectedNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lSelectedNode.Location = new System.Drawing.Point(0, 0);
			this.lSelectedNode.Name = "lSelectedNode";
			this.lSelectedNode.Size = new System.Drawing.Size(0, 20);
			this.lSelectedNode.TabIndex = 1;
			// 
			// bSettings
			// 
			this.bSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bSettings.Location = new System.Drawing.Point(697, 3);
			this.bSettings.Name = "bSettings";
			this.bSettings.Size = new System.Drawing.Size(75, 23);
			this.bSettings.TabIndex = 2;
			this.bSettings.Text = "Настройки";
			this.bSettings.UseVisualStyleBackColor = true;
			this.bSettings.Click += new System.EventHandler(this.bSettings_Click);
			// 
			// updateStatusStrip
			// 
			this.updateStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.busyStatusLabel,
			this.busyStatusBar});
			this.updateStatusStrip.Location = new System.Drawing.Point(0, 539);
			this.updateStatusStrip.Name = "updateStatusStrip";
			this.updateStatusStrip.Size = new System.Drawing.Size(784, 22);
			this.updateStatusStrip.TabIndex = 12;
			this.updateStatusStrip.Text = "statusStrip1";
			// 
			// busyStatusLabel
			// 
			this.busyStatusLabel.Name = "busyStatusLabel";
			this.busyStatusLabel.Size = new System.Drawing.Size(118, 17);
			this.busyStatusLabel.Text = "toolStripStatusLabel1";
			// 
			// busyStatusBar
			// 
			this.busyStatusBar.Name = "busyStatusBar";
			this.busyStatusBar.Size = new System.Drawing.Size(100, 16);
			this.busyStatusBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// ServerForm
			// 
			this.ClientSize = new System.Drawing.Size(784, 561);
			this.Controls.Add(this.updateStatusStrip);
			this.Controls.Add(this.panel5);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "ServerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Сервер F3 TAIL";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServerForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ServerForm_FormClosed);
			this.panel5.ResumeLayout(false);
			this.scMain.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
			this.scMain.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.updateStatusStrip.ResumeLayout(false);
			this.updateStatusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		private Panel panel5;
		private TreeView tvServer;
		private Panel panel1;
		private Button bLog;
		private Button bClients;
		private Label lSelectedNode;
		private Button bSettings;
		private StatusStrip updateStatusStrip;
		private ToolStripStatusLabel busyStatusLabel;
		private ToolStripProgressBar busyStatusBar;
		private SplitContainer scMain;
	}

}
