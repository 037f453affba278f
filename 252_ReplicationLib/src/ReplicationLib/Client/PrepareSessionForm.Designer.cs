namespace ReplicationLib.Client
{
	partial class PrepareSessionForm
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
			this.bOK = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.tecContractors = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.label1 = new System.Windows.Forms.Label();
			this.tcItems = new System.Windows.Forms.TabControl();
			this.tpDocs = new System.Windows.Forms.TabPage();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tcItems.SuspendLayout();
			this.tpDocs.SuspendLayout();
			this.SuspendLayout();
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.Location = new System.Drawing.Point(387, 400);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 0;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bCancel.Location = new System.Drawing.Point(468, 400);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 1;
			this.bCancel.Text = "Отмена";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// tecContractors
			// 
			this.tecContractors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tecContractors.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecContractors.DataSource = null;
			this.tecContractors.Location = new System.Drawing.Point(12, 25);
			this.tecContractors.Mnemocode = "REPL_CONFIG";
			this.tecContractors.Name = "tecContractors";
			this.tecContractors.ObjectList = null;
			this.tecContractors.SearchingEnabled = true;
			this.tecContractors.Size = new System.Drawing.Size(531, 115);
			this.tecContractors.TabIndex = 0;
			// 
			// tecItems
			// 
			this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecItems.DataSource = null;
			this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecItems.Location = new System.Drawing.Point(0, 0);
			this.tecItems.Mnemocode = "REPL_SESSION_ITEM";
			this.tecItems.Name = "tecItems";
			this.tecItems.ObjectList = null;
			this.tecItems.SearchingEnabled = true;
			this.tecItems.Size = new System.Drawing.Size(520, 181);
			this.tecItems.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Контрагенты:";
			// 
			// tcItems
			// 
			this.tcItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tcItems.Controls.Add(this.tpDocs);
			this.tcItems.Location = new System.Drawing.Point(15, 159);
			this.tcItems.Name = "tcItems";
			this.tcItems.SelectedIndex = 0;
			this.tcItems.Size = new System.Drawing.Size(528, 207);
			this.tcItems.TabIndex = 4;
			this.tcItems.Selected += new System.Windows.Forms.TabControlEventHandler(this.tcItems_Selected);
			// 
			// tpDocs
			// 
			this.tpDocs.Controls.Add(this.tecItems);
			this.tpDocs.Location = new System.Drawing.Point(4, 22);
			this.tpDocs.Margin = new System.Windows.Forms.Padding(0);
			this.tpDocs.Name = "tpDocs";
			this.tpDocs.Size = new System.Drawing.Size(520, 181);
			this.tpDocs.TabIndex = 0;
			this.tpDocs.Text = "Все документы";
			this.tpDocs.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.Red;
			this.label2.Location = new System.Drawing.Point(16, 143);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(358, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Если контрагент не выбран, то обмен с ним производиться не будет";
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.ForeColor = System.Drawing.Color.Red;
			this.label3.Location = new System.Drawing.Point(16, 369);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(523, 28);
			this.label3.TabIndex = 5;
			this.label3.Text = "Если не выбран ни один документ, но контрагент выбран, то обмен с контрагентом будет произведен, но документы не будут включены в сессию";
			// 
			// PrepareSessionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(555, 435);
			this.Controls.Add(this.tcItems);
			this.Controls.Add(this.tecContractors);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.MinimumSize = new System.Drawing.Size(563, 469);
			this.Name = "PrepareSessionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Подготовка экспорта сессий репликации";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrepareSessionForm_FormClosed);
			this.Load += new System.EventHandler(this.PrepareSessionForm_Load);
			this.tcItems.ResumeLayout(false);
			this.tpDocs.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecContractors;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabControl tcItems;
		private System.Windows.Forms.TabPage tpDocs;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
	}
}
