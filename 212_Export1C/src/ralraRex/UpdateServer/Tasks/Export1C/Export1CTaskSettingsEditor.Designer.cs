namespace ralraRex.UpdateServer.Tasks.Export1C
{
	partial class Export1CTaskSettingsEditor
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tcControls = new System.Windows.Forms.TabControl();
			this.tpDocuments = new System.Windows.Forms.TabPage();
			this.tvDocuments = new System.Windows.Forms.TreeView();
			this.tpStores = new System.Windows.Forms.TabPage();
			this.tvStores = new System.Windows.Forms.TreeView();
			this.tpCustom = new System.Windows.Forms.TabPage();
			this.pCustom = new System.Windows.Forms.Panel();
			this.xtraScrollableControlAdditionalSettings = new DevExpress.XtraEditors.XtraScrollableControl();
			this.userControlSettings = new ralraRex.Export1c.Client.UserControlSettings();
			this.nbCountDays = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbDirectory = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tcControls.SuspendLayout();
			this.tpDocuments.SuspendLayout();
			this.tpStores.SuspendLayout();
			this.tpCustom.SuspendLayout();
			this.pCustom.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.xtraScrollableControlAdditionalSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcControls
			// 
			this.tcControls.Controls.Add(this.tpDocuments);
			this.tcControls.Controls.Add(this.tpStores);
			this.tcControls.Controls.Add(this.tpCustom);
			this.tcControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcControls.Location = new System.Drawing.Point(0, 56);
			this.tcControls.Name = "tcControls";
			this.tcControls.SelectedIndex = 0;
			this.tcControls.Size = new System.Drawing.Size(426, 259);
			this.tcControls.TabIndex = 0;
			// 
			// tpDocuments
			// 
			this.tpDocuments.Controls.Add(this.tvDocuments);
			this.tpDocuments.Location = new System.Drawing.Point(4, 22);
			this.tpDocuments.Name = "tpDocuments";
			this.tpDocuments.Padding = new System.Windows.Forms.Padding(3);
			this.tpDocuments.Size = new System.Drawing.Size(418, 219);
			this.tpDocuments.TabIndex = 0;
			this.tpDocuments.Text = "Документы";
			this.tpDocuments.UseVisualStyleBackColor = true;
			// 
			// tvDocuments
			// 
			this.tvDocuments.CheckBoxes = true;
			this.tvDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvDocuments.Location = new System.Drawing.Point(3, 3);
			this.tvDocuments.Name = "tvDocuments";
			this.tvDocuments.Size = new System.Drawing.Size(412, 213);
			this.tvDocuments.TabIndex = 1;
			this.tvDocuments.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvDocuments_AfterCheck);
			// 
			// tpStores
			// 
			this.tpStores.Controls.Add(this.tvStores);
			this.tpStores.Location = new System.Drawing.Point(4, 22);
			this.tpStores.Name = "tpStores";
			this.tpStores.Size = new System.Drawing.Size(418, 219);
			this.tpStores.TabIndex = 2;
			this.tpStores.Text = "Склады";
			this.tpStores.UseVisualStyleBackColor = true;
			// 
			// tvStores
			// 
			this.tvStores.CheckBoxes = true;
			this.tvStores.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvStores.Location = new System.Drawing.Point(0, 0);
			this.tvStores.Name = "tvStores";
			this.tvStores.Size = new System.Drawing.Size(418, 219);
			this.tvStores.TabIndex = 0;
			this.tvStores.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvStores_AfterCheck);
			// 
			// tpCustom
			// 
			this.tpCustom.Controls.Add(this.pCustom);
			this.tpCustom.Location = new System.Drawing.Point(4, 22);
			this.tpCustom.Name = "tpCustom";
			this.tpCustom.Padding = new System.Windows.Forms.Padding(3);
			this.tpCustom.Size = new System.Drawing.Size(418, 233);
			this.tpCustom.TabIndex = 1;
			this.tpCustom.Text = "Дополнительно";
			this.tpCustom.UseVisualStyleBackColor = true;
			// 
			// pCustom
			// 
			this.pCustom.Controls.Add(this.xtraScrollableControlAdditionalSettings);
			this.pCustom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pCustom.Location = new System.Drawing.Point(3, 3);
			this.pCustom.Name = "pCustom";
			this.pCustom.Size = new System.Drawing.Size(412, 227);
			this.pCustom.TabIndex = 0;
			// 
			// xtraScrollableControlAdditionalSettings
			// 
			this.xtraScrollableControlAdditionalSettings.Controls.Add(this.userControlSettings);
			this.xtraScrollableControlAdditionalSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraScrollableControlAdditionalSettings.Location = new System.Drawing.Point(0, 0);
			this.xtraScrollableControlAdditionalSettings.Name = "xtraScrollableControlAdditionalSettings";
			this.xtraScrollableControlAdditionalSettings.Size = new System.Drawing.Size(412, 227);
			this.xtraScrollableControlAdditionalSettings.TabIndex = 2;
			// 
			// userControlSettings
			// 
			this.userControlSettings.CheckcashSessionEndDate = false;
			this.userControlSettings.CheckChequeGroup = false;
			this.userControlSettings.CheckCodeNameUnitGroups = false;
			this.userControlSettings.CheckDos = false;
			this.userControlSettings.CheckGroups = false;
			this.userControlSettings.CheckGtd = false;
			this.userControlSettings.CheckInvoiceNumberGroups = false;
			this.userControlSettings.CheckNds = false;
			this.userControlSettings.CheckOffBalanceGroups = false;
			this.userControlSettings.CheckPaymentType = false;
			this.userControlSettings.CheckPaymentTypeGroups = false;
			this.userControlSettings.CheckQty = false;
			this.userControlSettings.CheckSessionMove = false;
			this.userControlSettings.CheckStoreGroup = true;
			this.userControlSettings.CheckSupplier = false;
			this.userControlSettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.userControlSettings.Location = new System.Drawing.Point(0, 0);
			this.userControlSettings.Name = "userControlSettings";
			this.userControlSettings.ScaleResult = null;
			this.userControlSettings.Size = new System.Drawing.Size(395, 436);
			this.userControlSettings.TabIndex = 1;
			// 
			// nbCountDays
			// 
			this.nbCountDays.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.nbCountDays.DecimalPlaces = 0;
			this.nbCountDays.DecimalSeparator = '.';
			this.nbCountDays.Location = new System.Drawing.Point(142, 27);
			this.nbCountDays.MaxLength = 18;
			this.nbCountDays.Name = "nbCountDays";
			this.nbCountDays.Nullable = false;
			this.nbCountDays.Positive = true;
			this.nbCountDays.Size = new System.Drawing.Size(100, 20);
			this.nbCountDays.TabIndex = 3;
			this.nbCountDays.Text = "0";
			this.nbCountDays.ThousandSeparator = ' ';
			this.nbCountDays.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Modified;
			this.nbCountDays.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.nbCountDays.ValueChanged += new System.EventHandler(this.nbCountDays_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(4, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Количество дней:";
			// 
			// tbDirectory
			// 
			this.tbDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbDirectory.Location = new System.Drawing.Point(142, 4);
			this.tbDirectory.Name = "tbDirectory";
			this.tbDirectory.Size = new System.Drawing.Size(280, 20);
			this.tbDirectory.TabIndex = 1;
			this.tbDirectory.TextChanged += new System.EventHandler(this.tbDirectory_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "URL:";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tcControls);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(426, 315);
			this.panel1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.nbCountDays);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.tbDirectory);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(426, 56);
			this.panel2.TabIndex = 1;
			// 
			// Export1CTaskSettingsEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "Export1CTaskSettingsEditor";
			this.Size = new System.Drawing.Size(426, 315);
			this.tcControls.ResumeLayout(false);
			this.tpDocuments.ResumeLayout(false);
			this.tpStores.ResumeLayout(false);
			this.tpCustom.ResumeLayout(false);
			this.pCustom.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.xtraScrollableControlAdditionalSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tcControls;
		private System.Windows.Forms.TabPage tpDocuments;
		private System.Windows.Forms.TabPage tpCustom;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbDirectory;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabPage tpStores;
		private System.Windows.Forms.TreeView tvStores;
		private System.Windows.Forms.TreeView tvDocuments;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbCountDays;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel pCustom;
		private ralraRex.Export1c.Client.UserControlSettings userControlSettings;
		private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlAdditionalSettings;
	}
}
