namespace ralraRex.Dictionary.Client.Goods
{
	partial class GoodsCollapseForm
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
			this.bClose = new System.Windows.Forms.Button();
			this.bOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.goodsSelect1 = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.goodsSelect2 = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.bChange = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.chkOA1 = new System.Windows.Forms.CheckBox();
			this.chkPKKN1 = new System.Windows.Forms.CheckBox();
			this.chkZNVLS1 = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.teProducer1 = new System.Windows.Forms.TextBox();
			this.teProducer2 = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.chkZNVLS2 = new System.Windows.Forms.CheckBox();
			this.chkPKKN2 = new System.Windows.Forms.CheckBox();
			this.chkOA2 = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.teVat1 = new System.Windows.Forms.TextBox();
			this.teVat2 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// bClose
			// 
			this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bClose.Location = new System.Drawing.Point(532, 261);
			this.bClose.Name = "bClose";
			this.bClose.Size = new System.Drawing.Size(75, 23);
			this.bClose.TabIndex = 0;
			this.bClose.Text = "Отмена";
			this.bClose.UseVisualStyleBackColor = true;
			this.bClose.Click += new System.EventHandler(this.bClose_Click);
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.Location = new System.Drawing.Point(447, 261);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 1;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(148, 20);
			this.label1.TabIndex = 2;
			this.label1.Text = "Заменить товар";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new System.Drawing.Point(12, 127);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "на";
			// 
			// goodsSelect1
			// 
			this.goodsSelect1.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.SelectClear;
			this.goodsSelect1.Location = new System.Drawing.Point(16, 32);
			this.goodsSelect1.Mnemocode = "GOODS2";
			this.goodsSelect1.Name = "goodsSelect1";
			this.goodsSelect1.Size = new System.Drawing.Size(591, 21);
			this.goodsSelect1.TabIndex = 0;
			this.goodsSelect1.ValueChanged += new ralraRex.MetaData.Client.UCMetaPluginSelect.ValueChangedDelegate(this.goodsSelect1_ValueChanged);
			// 
			// goodsSelect2
			// 
			this.goodsSelect2.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.SelectClear;
			this.goodsSelect2.Location = new System.Drawing.Point(16, 150);
			this.goodsSelect2.Mnemocode = "GOODS2";
			this.goodsSelect2.Name = "goodsSelect2";
			this.goodsSelect2.Size = new System.Drawing.Size(591, 21);
			this.goodsSelect2.TabIndex = 1;
			this.goodsSelect2.ValueChanged += new ralraRex.MetaData.Client.UCMetaPluginSelect.ValueChangedDelegate(this.goodsSelect2_ValueChanged);
			// 
			// bChange
			// 
			this.bChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bChange.Location = new System.Drawing.Point(16, 259);
			this.bChange.Name = "bChange";
			this.bChange.Size = new System.Drawing.Size(157, 23);
			this.bChange.TabIndex = 4;
			this.bChange.Text = "Поменять товары местами";
			this.bChange.UseVisualStyleBackColor = true;
			this.bChange.Click += new System.EventHandler(this.bChange_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 63);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(89, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Производитель:";
			// 
			// chkOA1
			// 
			this.chkOA1.AutoSize = true;
			this.chkOA1.Location = new System.Drawing.Point(200, 88);
			this.chkOA1.Name = "chkOA1";
			this.chkOA1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.chkOA1.Size = new System.Drawing.Size(91, 17);
			this.chkOA1.TabIndex = 9;
			this.chkOA1.TabStop = false;
			this.chkOA1.Text = "Признак OA:";
			this.chkOA1.UseVisualStyleBackColor = true;
			this.chkOA1.CheckedChanged += new System.EventHandler(this.chkOA1_CheckedChanged);
			// 
			// chkPKKN1
			// 
			this.chkPKKN1.AutoSize = true;
			this.chkPKKN1.Location = new System.Drawing.Point(420, 88);
			this.chkPKKN1.Name = "chkPKKN1";
			this.chkPKKN1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.chkPKKN1.Size = new System.Drawing.Size(99, 17);
			this.chkPKKN1.TabIndex = 10;
			this.chkPKKN1.TabStop = false;
			this.chkPKKN1.Text = "Признак ПКУ:";
			this.chkPKKN1.UseVisualStyleBackColor = true;
			this.chkPKKN1.CheckedChanged += new System.EventHandler(this.chkOA1_CheckedChanged);
			// 
			// chkZNVLS1
			// 
			this.chkZNVLS1.AutoSize = true;
			this.chkZNVLS1.Location = new System.Drawing.Point(297, 88);
			this.chkZNVLS1.Name = "chkZNVLS1";
			this.chkZNVLS1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.chkZNVLS1.Size = new System.Drawing.Size(117, 17);
			this.chkZNVLS1.TabIndex = 11;
			this.chkZNVLS1.TabStop = false;
			this.chkZNVLS1.Text = "Признак ЖНВЛП:";
			this.chkZNVLS1.UseVisualStyleBackColor = true;
			this.chkZNVLS1.CheckedChanged += new System.EventHandler(this.chkOA1_CheckedChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(13, 89);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(73, 13);
			this.label4.TabIndex = 13;
			this.label4.Text = "Ставка НДС:";
			// 
			// teProducer1
			// 
			this.teProducer1.BackColor = System.Drawing.SystemColors.Window;
			this.teProducer1.Location = new System.Drawing.Point(108, 60);
			this.teProducer1.Name = "teProducer1";
			this.teProducer1.ReadOnly = true;
			this.teProducer1.Size = new System.Drawing.Size(499, 20);
			this.teProducer1.TabIndex = 14;
			this.teProducer1.TabStop = false;
			// 
			// teProducer2
			// 
			this.teProducer2.BackColor = System.Drawing.SystemColors.Window;
			this.teProducer2.Location = new System.Drawing.Point(108, 177);
			this.teProducer2.Name = "teProducer2";
			this.teProducer2.ReadOnly = true;
			this.teProducer2.Size = new System.Drawing.Size(499, 20);
			this.teProducer2.TabIndex = 21;
			this.teProducer2.TabStop = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(13, 206);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(73, 13);
			this.label5.TabIndex = 20;
			this.label5.Text = "Ставка НДС:";
			// 
			// chkZNVLS2
			// 
			this.chkZNVLS2.AutoSize = true;
			this.chkZNVLS2.Location = new System.Drawing.Point(297, 205);
			this.chkZNVLS2.Name = "chkZNVLS2";
			this.chkZNVLS2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.chkZNVLS2.Size = new System.Drawing.Size(117, 17);
			this.chkZNVLS2.TabIndex = 18;
			this.chkZNVLS2.TabStop = false;
			this.chkZNVLS2.Text = "Признак ЖНВЛП:";
			this.chkZNVLS2.UseVisualStyleBackColor = true;
			this.chkZNVLS2.CheckedChanged += new System.EventHandler(this.chkOA1_CheckedChanged);
			// 
			// chkPKKN2
			// 
			this.chkPKKN2.AutoSize = true;
			this.chkPKKN2.Location = new System.Drawing.Point(420, 205);
			this.chkPKKN2.Name = "chkPKKN2";
			this.chkPKKN2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.chkPKKN2.Size = new System.Drawing.Size(99, 17);
			this.chkPKKN2.TabIndex = 17;
			this.chkPKKN2.TabStop = false;
			this.chkPKKN2.Text = "Признак ПКУ:";
			this.chkPKKN2.UseVisualStyleBackColor = true;
			this.chkPKKN2.CheckedChanged += new System.EventHandler(this.chkOA1_CheckedChanged);
			// 
			// chkOA2
			// 
			this.chkOA2.AutoSize = true;
			this.chkOA2.Location = new System.Drawing.Point(200, 205);
			this.chkOA2.Name = "chkOA2";
			this.chkOA2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.chkOA2.Size = new System.Drawing.Size(91, 17);
			this.chkOA2.TabIndex = 16;
			this.chkOA2.TabStop = false;
			this.chkOA2.Text = "Признак OA:";
			this.chkOA2.UseVisualStyleBackColor = true;
			this.chkOA2.CheckedChanged += new System.EventHandler(this.chkOA1_CheckedChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(13, 180);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(89, 13);
			this.label6.TabIndex = 15;
			this.label6.Text = "Производитель:";
			// 
			// teVat1
			// 
			this.teVat1.BackColor = System.Drawing.SystemColors.Window;
			this.teVat1.Location = new System.Drawing.Point(108, 86);
			this.teVat1.Name = "teVat1";
			this.teVat1.ReadOnly = true;
			this.teVat1.Size = new System.Drawing.Size(86, 20);
			this.teVat1.TabIndex = 22;
			this.teVat1.TabStop = false;
			// 
			// teVat2
			// 
			this.teVat2.BackColor = System.Drawing.SystemColors.Window;
			this.teVat2.Location = new System.Drawing.Point(108, 203);
			this.teVat2.Name = "teVat2";
			this.teVat2.ReadOnly = true;
			this.teVat2.Size = new System.Drawing.Size(86, 20);
			this.teVat2.TabIndex = 23;
			this.teVat2.TabStop = false;
			// 
			// GoodsCollapseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(615, 296);
			this.Controls.Add(this.teVat2);
			this.Controls.Add(this.teVat1);
			this.Controls.Add(this.teProducer2);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.chkZNVLS2);
			this.Controls.Add(this.chkPKKN2);
			this.Controls.Add(this.chkOA2);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.teProducer1);
			this.Controls.Add(this.chkZNVLS1);
			this.Controls.Add(this.chkPKKN1);
			this.Controls.Add(this.chkOA1);
			this.Controls.Add(this.bChange);
			this.Controls.Add(this.goodsSelect1);
			this.Controls.Add(this.goodsSelect2);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.bClose);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GoodsCollapseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Свертка товаров";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GoodsCollapseForm_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button bClose;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private ralraRex.MetaData.Client.UCMetaPluginSelect goodsSelect1;
		private ralraRex.MetaData.Client.UCMetaPluginSelect goodsSelect2;
		private System.Windows.Forms.Button bChange;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox chkOA1;
		private System.Windows.Forms.CheckBox chkPKKN1;
		private System.Windows.Forms.CheckBox chkZNVLS1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox teProducer1;
		private System.Windows.Forms.TextBox teProducer2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox chkZNVLS2;
		private System.Windows.Forms.CheckBox chkPKKN2;
		private System.Windows.Forms.CheckBox chkOA2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox teVat1;
		private System.Windows.Forms.TextBox teVat2;
	}
}
