namespace ralraRex.UpdateServer.Tasks.Replication
{
	partial class ReplicationExchangeTaskEditor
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.pPartners = new System.Windows.Forms.Panel();
			this.cbIsPartnersAll = new System.Windows.Forms.CheckBox();
			this.chListBoxPartners = new System.Windows.Forms.CheckedListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbActionAll = new System.Windows.Forms.CheckBox();
			this.cbActionExport = new System.Windows.Forms.CheckBox();
			this.cbActionCreate = new System.Windows.Forms.CheckBox();
			this.cbActionImport = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cbModelAll = new System.Windows.Forms.CheckBox();
			this.cbModelRest = new System.Windows.Forms.CheckBox();
			this.cbModelDoc = new System.Windows.Forms.CheckBox();
			this.cbModelDct = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cbActionImportResp = new System.Windows.Forms.CheckBox();
			this.pPartners.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pPartners
			// 
			this.pPartners.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pPartners.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pPartners.Controls.Add(this.cbIsPartnersAll);
			this.pPartners.Controls.Add(this.chListBoxPartners);
			this.pPartners.Controls.Add(this.label1);
			this.pPartners.Location = new System.Drawing.Point(5, 130);
			this.pPartners.Name = "pPartners";
			this.pPartners.Size = new System.Drawing.Size(381, 228);
			this.pPartners.TabIndex = 2;
			// 
			// cbIsPartnersAll
			// 
			this.cbIsPartnersAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbIsPartnersAll.AutoSize = true;
			this.cbIsPartnersAll.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbIsPartnersAll.Location = new System.Drawing.Point(331, 3);
			this.cbIsPartnersAll.Name = "cbIsPartnersAll";
			this.cbIsPartnersAll.Size = new System.Drawing.Size(45, 17);
			this.cbIsPartnersAll.TabIndex = 5;
			this.cbIsPartnersAll.Text = "Все";
			this.cbIsPartnersAll.UseVisualStyleBackColor = true;
			this.cbIsPartnersAll.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// chListBoxPartners
			// 
			this.chListBoxPartners.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chListBoxPartners.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.chListBoxPartners.FormattingEnabled = true;
			this.chListBoxPartners.Location = new System.Drawing.Point(4, 22);
			this.chListBoxPartners.Name = "chListBoxPartners";
			this.chListBoxPartners.Size = new System.Drawing.Size(371, 182);
			this.chListBoxPartners.TabIndex = 2;
			this.chListBoxPartners.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chListBoxPartners_ItemCheck);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Участники:";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.cbActionImportResp);
			this.panel1.Controls.Add(this.cbActionAll);
			this.panel1.Controls.Add(this.cbActionExport);
			this.panel1.Controls.Add(this.cbActionCreate);
			this.panel1.Controls.Add(this.cbActionImport);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Location = new System.Drawing.Point(5, 4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(179, 120);
			this.panel1.TabIndex = 5;
			// 
			// cbActionAll
			// 
			this.cbActionAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbActionAll.AutoSize = true;
			this.cbActionAll.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbActionAll.Location = new System.Drawing.Point(126, 6);
			this.cbActionAll.Name = "cbActionAll";
			this.cbActionAll.Size = new System.Drawing.Size(45, 17);
			this.cbActionAll.TabIndex = 11;
			this.cbActionAll.Text = "Все";
			this.cbActionAll.UseVisualStyleBackColor = true;
			this.cbActionAll.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// cbActionExport
			// 
			this.cbActionExport.AutoSize = true;
			this.cbActionExport.Location = new System.Drawing.Point(5, 96);
			this.cbActionExport.Name = "cbActionExport";
			this.cbActionExport.Size = new System.Drawing.Size(107, 17);
			this.cbActionExport.TabIndex = 10;
			this.cbActionExport.Text = "Экспорт сессий";
			this.cbActionExport.UseVisualStyleBackColor = true;
			this.cbActionExport.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// cbActionCreate
			// 
			this.cbActionCreate.AutoSize = true;
			this.cbActionCreate.Location = new System.Drawing.Point(5, 73);
			this.cbActionCreate.Name = "cbActionCreate";
			this.cbActionCreate.Size = new System.Drawing.Size(114, 17);
			this.cbActionCreate.TabIndex = 9;
			this.cbActionCreate.Text = "Создание сессий";
			this.cbActionCreate.UseVisualStyleBackColor = true;
			this.cbActionCreate.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// cbActionImport
			// 
			this.cbActionImport.AutoSize = true;
			this.cbActionImport.Location = new System.Drawing.Point(5, 50);
			this.cbActionImport.Name = "cbActionImport";
			this.cbActionImport.Size = new System.Drawing.Size(104, 17);
			this.cbActionImport.TabIndex = 8;
			this.cbActionImport.Text = "Импорт сессий";
			this.cbActionImport.UseVisualStyleBackColor = true;
			this.cbActionImport.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 7);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "Действия:";
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.cbModelAll);
			this.panel2.Controls.Add(this.cbModelRest);
			this.panel2.Controls.Add(this.cbModelDoc);
			this.panel2.Controls.Add(this.cbModelDct);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Location = new System.Drawing.Point(190, 4);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(196, 120);
			this.panel2.TabIndex = 6;
			// 
			// cbModelAll
			// 
			this.cbModelAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbModelAll.AutoSize = true;
			this.cbModelAll.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbModelAll.Location = new System.Drawing.Point(143, 6);
			this.cbModelAll.Name = "cbModelAll";
			this.cbModelAll.Size = new System.Drawing.Size(45, 17);
			this.cbModelAll.TabIndex = 11;
			this.cbModelAll.Text = "Все";
			this.cbModelAll.UseVisualStyleBackColor = true;
			this.cbModelAll.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// cbModelRest
			// 
			this.cbModelRest.AutoSize = true;
			this.cbModelRest.Location = new System.Drawing.Point(6, 83);
			this.cbModelRest.Name = "cbModelRest";
			this.cbModelRest.Size = new System.Drawing.Size(68, 17);
			this.cbModelRest.TabIndex = 10;
			this.cbModelRest.Text = "Остатки";
			this.cbModelRest.UseVisualStyleBackColor = true;
			this.cbModelRest.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// cbModelDoc
			// 
			this.cbModelDoc.AutoSize = true;
			this.cbModelDoc.Location = new System.Drawing.Point(6, 60);
			this.cbModelDoc.Name = "cbModelDoc";
			this.cbModelDoc.Size = new System.Drawing.Size(85, 17);
			this.cbModelDoc.TabIndex = 9;
			this.cbModelDoc.Text = "Документы";
			this.cbModelDoc.UseVisualStyleBackColor = true;
			this.cbModelDoc.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// cbModelDct
			// 
			this.cbModelDct.AutoSize = true;
			this.cbModelDct.Location = new System.Drawing.Point(6, 37);
			this.cbModelDct.Name = "cbModelDct";
			this.cbModelDct.Size = new System.Drawing.Size(92, 17);
			this.cbModelDct.TabIndex = 8;
			this.cbModelDct.Text = "Справочники";
			this.cbModelDct.UseVisualStyleBackColor = true;
			this.cbModelDct.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(4, 7);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(49, 13);
			this.label6.TabIndex = 7;
			this.label6.Text = "Модели:";
			// 
			// cbActionImportResp
			// 
			this.cbActionImportResp.AutoSize = true;
			this.cbActionImportResp.Location = new System.Drawing.Point(5, 28);
			this.cbActionImportResp.Name = "cbActionImportResp";
			this.cbActionImportResp.Size = new System.Drawing.Size(108, 17);
			this.cbActionImportResp.TabIndex = 12;
			this.cbActionImportResp.Text = "Импорт ответок";
			this.cbActionImportResp.UseVisualStyleBackColor = true;
			this.cbActionImportResp.CheckedChanged += new System.EventHandler(this.cbActionImport_CheckedChanged);
			// 
			// ReplicationExchangeTaskEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pPartners);
			this.MinimumSize = new System.Drawing.Size(390, 246);
			this.Name = "ReplicationExchangeTaskEditor";
			this.Size = new System.Drawing.Size(390, 361);
			this.pPartners.ResumeLayout(false);
			this.pPartners.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel pPartners;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cbIsPartnersAll;
		private System.Windows.Forms.CheckedListBox chListBoxPartners;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox cbActionAll;
		private System.Windows.Forms.CheckBox cbActionExport;
		private System.Windows.Forms.CheckBox cbActionCreate;
		private System.Windows.Forms.CheckBox cbActionImport;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox cbModelAll;
		private System.Windows.Forms.CheckBox cbModelRest;
		private System.Windows.Forms.CheckBox cbModelDoc;
		private System.Windows.Forms.CheckBox cbModelDct;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox cbActionImportResp;
	}
}
