namespace ralraRex.GoodsDefect.Client
{
	partial class GoodsDefectForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView lvGoods;
		private ralraRex.CommonEx.Controls.ucStoreContractorMultiSelect ucMultiSelect;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tbPageDefectSettings;
		private System.Windows.Forms.ComboBox cbCheckRemains;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbLengthSeries;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox tbLengthDrug;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TabPage tabPageNote;
		private System.Windows.Forms.RichTextBox rtbNote;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button bActivate;
		private System.Windows.Forms.Button bClose;
		private System.Windows.Forms.Button bExcluse;
		private System.Windows.Forms.Button btnExcludeAll;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lvGoods = new System.Windows.Forms.ListView();
			this.ucMultiSelect = new ralraRex.CommonEx.Controls.ucStoreContractorMultiSelect();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tbPageDefectSettings = new System.Windows.Forms.TabPage();
			this.cbCheckRemains = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbLengthSeries = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tbLengthDrug = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.tabPageNote = new System.Windows.Forms.TabPage();
			this.rtbNote = new System.Windows.Forms.RichTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.bActivate = new System.Windows.Forms.Button();
			this.bClose = new System.Windows.Forms.Button();
			this.bExcluse = new System.Windows.Forms.Button();
			this.btnExcludeAll = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tbPageDefectSettings.SuspendLayout();
			this.tabPageNote.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvGoods
			// 
			this.lvGoods.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lvGoods.FullRowSelect = true;
			this.lvGoods.GridLines = true;
			this.lvGoods.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvGoods.HideSelection = false;
			this.lvGoods.Location = new System.Drawing.Point(-1, 203);
			this.lvGoods.Name = "lvGoods";
			this.lvGoods.Size = new System.Drawing.Size(410, 104);
			this.lvGoods.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvGoods.TabIndex = 0;
			this.lvGoods.UseCompatibleStateImageBehavior = false;
			this.lvGoods.View = System.Windows.Forms.View.Details;
			// 
			// ucMultiSelect
			// 
			this.ucMultiSelect.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ucMultiSelect.Location = new System.Drawing.Point(0, 0);
			this.ucMultiSelect.Name = "ucMultiSelect";
			this.ucMultiSelect.Size = new System.Drawing.Size(413, 197);
			this.ucMultiSelect.TabIndex = 1;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl1.Controls.Add(this.tbPageDefectSettings);
			this.tabControl1.Controls.Add(this.tabPageNote);
			this.tabControl1.Location = new System.Drawing.Point(0, 336);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(413, 129);
			this.tabControl1.TabIndex = 13;
			// 
			// tbPageDefectSettings
			// 
			this.tbPageDefectSettings.Controls.Add(this.cbCheckRemains);
			this.tbPageDefectSettings.Controls.Add(this.label5);
			this.tbPageDefectSettings.Controls.Add(this.tbLengthSeries);
			this.tbPageDefectSettings.Controls.Add(this.label6);
			this.tbPageDefectSettings.Controls.Add(this.tbLengthDrug);
			this.tbPageDefectSettings.Controls.Add(this.label7);
			this.tbPageDefectSettings.Location = new System.Drawing.Point(4, 22);
			this.tbPageDefectSettings.Name = "tbPageDefectSettings";
			this.tbPageDefectSettings.Padding = new System.Windows.Forms.Padding(3);
			this.tbPageDefectSettings.Size = new System.Drawing.Size(405, 103);
			this.tbPageDefectSettings.TabIndex = 0;
			this.tbPageDefectSettings.Text = "Настройки поиска фальсификатов";
			this.tbPageDefectSettings.UseVisualStyleBackColor = true;
			// 
			// cbCheckRemains
			// 
			this.cbCheckRemains.FormattingEnabled = true;
			this.cbCheckRemains.Items.AddRange(new object[] {
			                                   	"Да",
			                                   	"Нет"});
			this.cbCheckRemains.Location = new System.Drawing.Point(208, 61);
			this.cbCheckRemains.Name = "cbCheckRemains";
			this.cbCheckRemains.Size = new System.Drawing.Size(59, 21);
			this.cbCheckRemains.TabIndex = 20;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(56, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(143, 13);
			this.label5.TabIndex = 19;
			this.label5.Text = "Проверять только остатки";
			// 
			// tbLengthSeries
			// 
			this.tbLengthSeries.Location = new System.Drawing.Point(208, 35);
			this.tbLengthSeries.Name = "tbLengthSeries";
			this.tbLengthSeries.Size = new System.Drawing.Size(59, 20);
			this.tbLengthSeries.TabIndex = 16;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(47, 38);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(152, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = "Количество символов серии";
			// 
			// tbLengthDrug
			// 
			this.tbLengthDrug.Location = new System.Drawing.Point(208, 9);
			this.tbLengthDrug.Name = "tbLengthDrug";
			this.tbLengthDrug.Size = new System.Drawing.Size(59, 20);
			this.tbLengthDrug.TabIndex = 14;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(3, 12);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(196, 13);
			this.label7.TabIndex = 13;
			this.label7.Text = "Количество символов наименования";
			// 
			// tabPageNote
			// 
			this.tabPageNote.Controls.Add(this.rtbNote);
			this.tabPageNote.Location = new System.Drawing.Point(4, 22);
			this.tabPageNote.Name = "tabPageNote";
			this.tabPageNote.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageNote.Size = new System.Drawing.Size(405, 103);
			this.tabPageNote.TabIndex = 1;
			this.tabPageNote.Text = "Примечание";
			this.tabPageNote.UseVisualStyleBackColor = true;
			// 
			// rtbNote
			// 
			this.rtbNote.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbNote.Location = new System.Drawing.Point(3, 3);
			this.rtbNote.Name = "rtbNote";
			this.rtbNote.Size = new System.Drawing.Size(399, 97);
			this.rtbNote.TabIndex = 11;
			this.rtbNote.Text = "";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.bActivate);
			this.panel1.Controls.Add(this.bClose);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 467);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(411, 26);
			this.panel1.TabIndex = 14;
			// 
			// bActivate
			// 
			this.bActivate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.bActivate.Location = new System.Drawing.Point(232, 2);
			this.bActivate.Name = "bActivate";
			this.bActivate.Size = new System.Drawing.Size(104, 22);
			this.bActivate.TabIndex = 1;
			this.bActivate.Text = "Сформировать";
			this.bActivate.UseVisualStyleBackColor = true;
			this.bActivate.Click += new System.EventHandler(this.bActivate_Click);
			// 
			// bClose
			// 
			this.bClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.bClose.Location = new System.Drawing.Point(333, 2);
			this.bClose.Name = "bClose";
			this.bClose.Size = new System.Drawing.Size(75, 22);
			this.bClose.TabIndex = 0;
			this.bClose.Text = "Закрыть";
			this.bClose.UseVisualStyleBackColor = true;
			this.bClose.Click += new System.EventHandler(this.bClose_Click);
			// 
			// bExcluse
			// 
			this.bExcluse.Location = new System.Drawing.Point(233, 308);
			this.bExcluse.Name = "bExcluse";
			this.bExcluse.Size = new System.Drawing.Size(75, 23);
			this.bExcluse.TabIndex = 15;
			this.bExcluse.Text = "Исключить";
			this.bExcluse.UseVisualStyleBackColor = true;
			this.bExcluse.Click += new System.EventHandler(this.bExcluse_Click);
			// 
			// btnExcludeAll
			// 
			this.btnExcludeAll.Location = new System.Drawing.Point(307, 308);
			this.btnExcludeAll.Name = "btnExcludeAll";
			this.btnExcludeAll.Size = new System.Drawing.Size(101, 23);
			this.btnExcludeAll.TabIndex = 16;
			this.btnExcludeAll.Text = "Исключить все";
			this.btnExcludeAll.UseVisualStyleBackColor = true;
			this.btnExcludeAll.Click += new System.EventHandler(this.btnExcludeAll_Click);
			// 
			// GoodsDefectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(411, 493);
			this.Controls.Add(this.btnExcludeAll);
			this.Controls.Add(this.bExcluse);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.lvGoods);
			this.Controls.Add(this.ucMultiSelect);
			this.MinimumSize = new System.Drawing.Size(419, 476);
			this.Name = "GoodsDefectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Параметры проверки на брак";
			this.tabControl1.ResumeLayout(false);
			this.tbPageDefectSettings.ResumeLayout(false);
			this.tbPageDefectSettings.PerformLayout();
			this.tabPageNote.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
