namespace ralraRex.UpdateServer.Tasks.ImportActReturnFromBuyer
{
	partial class LoadActReturnFromBuyerSettingsEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.btnOpenFolder = new System.Windows.Forms.Button();
			this.tbPath = new System.Windows.Forms.TextBox();
			this.lPath = new System.Windows.Forms.Label();
			this.tbMask = new System.Windows.Forms.TextBox();
			this.lMask = new System.Windows.Forms.Label();
			this.cbExactPositionMatching = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// btnOpenFolder
			// 
			this.btnOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOpenFolder.Location = new System.Drawing.Point(343, 32);
			this.btnOpenFolder.Name = "btnOpenFolder";
			this.btnOpenFolder.Size = new System.Drawing.Size(22, 21);
			this.btnOpenFolder.TabIndex = 4;
			this.btnOpenFolder.Text = "...";
			this.btnOpenFolder.UseVisualStyleBackColor = true;
			this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
			// 
			// tbPath
			// 
			this.tbPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPath.Location = new System.Drawing.Point(14, 33);
			this.tbPath.Name = "tbPath";
			this.tbPath.Size = new System.Drawing.Size(323, 20);
			this.tbPath.TabIndex = 5;
			this.tbPath.Text = "C:\\ActReturnToBuyerXml\\";
			this.tbPath.TextChanged += new System.EventHandler(this.tbPathOfDataFile_TextChanged);
			// 
			// lPath
			// 
			this.lPath.AutoSize = true;
			this.lPath.Location = new System.Drawing.Point(12, 17);
			this.lPath.Name = "lPath";
			this.lPath.Size = new System.Drawing.Size(285, 13);
			this.lPath.TabIndex = 6;
			this.lPath.Text = "Путь к файлам с данными Актов возврата покупателя";
			// 
			// tbMask
			// 
			this.tbMask.Location = new System.Drawing.Point(14, 75);
			this.tbMask.Name = "tbMask";
			this.tbMask.Size = new System.Drawing.Size(323, 20);
			this.tbMask.TabIndex = 7;
			this.tbMask.Text = "ACT_RETURN_TO_BUYER_*.XML";
			this.tbMask.TextChanged += new System.EventHandler(this.tbDataFileMask_TextChanged);
			// 
			// lMask
			// 
			this.lMask.AutoSize = true;
			this.lMask.Location = new System.Drawing.Point(13, 59);
			this.lMask.Name = "lMask";
			this.lMask.Size = new System.Drawing.Size(78, 13);
			this.lMask.TabIndex = 8;
			this.lMask.Text = "Маска файла:";
			// 
			// cbExactPositionMatching
			// 
			this.cbExactPositionMatching.AutoSize = true;
			this.cbExactPositionMatching.Checked = true;
			this.cbExactPositionMatching.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbExactPositionMatching.Location = new System.Drawing.Point(14, 101);
			this.cbExactPositionMatching.Name = "cbExactPositionMatching";
			this.cbExactPositionMatching.Size = new System.Drawing.Size(179, 17);
			this.cbExactPositionMatching.TabIndex = 9;
			this.cbExactPositionMatching.Text = "Точное соответствие позиций";
			this.cbExactPositionMatching.UseVisualStyleBackColor = true;
			// 
			// LoadActReturnFromBuyerSettingsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbExactPositionMatching);
			this.Controls.Add(this.lMask);
			this.Controls.Add(this.tbMask);
			this.Controls.Add(this.lPath);
			this.Controls.Add(this.tbPath);
			this.Controls.Add(this.btnOpenFolder);
			this.Name = "LoadActReturnFromBuyerSettingsEditor";
			this.Size = new System.Drawing.Size(372, 138);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnOpenFolder;
		private System.Windows.Forms.TextBox tbPath;
		private System.Windows.Forms.Label lPath;
		private System.Windows.Forms.TextBox tbMask;
		private System.Windows.Forms.Label lMask;
		private System.Windows.Forms.CheckBox cbExactPositionMatching;
	}
}
