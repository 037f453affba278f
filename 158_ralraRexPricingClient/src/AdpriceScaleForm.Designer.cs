namespace ralraRex.Pricing.Client
{
	partial class AdpriceScaleForm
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
			this.components = new System.ComponentModel.Container();
			this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
			this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.edtPriority = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
			this.edtAdpricePercent = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
			this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.ucMetaPluginSelect1 = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.ralraRexLabel3 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.ralraRexLabel4 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.chbIncludeSupplierAdprice = new System.Windows.Forms.CheckBox();
			this.edtMaxPercent = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.ralraRexLabel5 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.edtMinPercent = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.ralraRexLabel6 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			((System.ComponentModel.ISupportInitialize)(this.edtPriority)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAdpricePercent)).BeginInit();
			this.SuspendLayout();
			// 
			// ucButtonsPanel
			// 
			this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ucButtonsPanel.Location = new System.Drawing.Point(12, 265);
			this.ucButtonsPanel.Name = "ucButtonsPanel";
			this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
			this.ucButtonsPanel.TabIndex = 14;
			this.ucButtonsPanel.TextButton1 = "&Сохранить";
			this.ucButtonsPanel.TextButton2 = "&Отменить";
			this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
			// 
			// ralraRexLabel1
			// 
			this.ralraRexLabel1.AutoSize = true;
			this.ralraRexLabel1.Location = new System.Drawing.Point(12, 14);
			this.ralraRexLabel1.Name = "ralraRexLabel1";
			this.ralraRexLabel1.Size = new System.Drawing.Size(64, 13);
			this.ralraRexLabel1.TabIndex = 0;
			this.ralraRexLabel1.Text = "Приоритет:";
			// 
			// edtPriority
			// 
			this.edtPriority.DataMember = "PRIORITY";
			this.edtPriority.Location = new System.Drawing.Point(170, 12);
			this.edtPriority.Maximum = new decimal(new int[] {
			99999,
			0,
			0,
			0});
			this.edtPriority.Name = "edtPriority";
			this.edtPriority.Size = new System.Drawing.Size(240, 20);
			this.edtPriority.TabIndex = 1;
			// 
			// edtAdpricePercent
			// 
			this.edtAdpricePercent.DataMember = "ADPRICE_PERCENT";
			this.edtAdpricePercent.DecimalPlaces = 2;
			this.edtAdpricePercent.Location = new System.Drawing.Point(170, 38);
			this.edtAdpricePercent.Maximum = new decimal(new int[] {
			99999,
			0,
			0,
			0});
			this.edtAdpricePercent.Name = "edtAdpricePercent";
			this.edtAdpricePercent.Size = new System.Drawing.Size(240, 20);
			this.edtAdpricePercent.TabIndex = 3;
			this.edtAdpricePercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ralraRexLabel2
			// 
			this.ralraRexLabel2.AutoSize = true;
			this.ralraRexLabel2.Location = new System.Drawing.Point(12, 40);
			this.ralraRexLabel2.Name = "ralraRexLabel2";
			this.ralraRexLabel2.Size = new System.Drawing.Size(98, 13);
			this.ralraRexLabel2.TabIndex = 2;
			this.ralraRexLabel2.Text = "Процент наценки:";
			// 
			// ucMetaPluginSelect1
			// 
			this.ucMetaPluginSelect1.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.SelectClear;
			this.ucMetaPluginSelect1.Enabled = false;
			this.ucMetaPluginSelect1.Location = new System.Drawing.Point(170, 64);
			this.ucMetaPluginSelect1.Mnemocode = "PRICING_ADPRICE_SCALE_TYPE";
			this.ucMetaPluginSelect1.Name = "ucMetaPluginSelect1";
			this.ucMetaPluginSelect1.Size = new System.Drawing.Size(240, 21);
			this.ucMetaPluginSelect1.TabIndex = 5;
			// 
			// ralraRexLabel3
			// 
			this.ralraRexLabel3.AutoSize = true;
			this.ralraRexLabel3.Location = new System.Drawing.Point(12, 66);
			this.ralraRexLabel3.Name = "ralraRexLabel3";
			this.ralraRexLabel3.Size = new System.Drawing.Size(111, 13);
			this.ralraRexLabel3.TabIndex = 4;
			this.ralraRexLabel3.Text = "Вид шкалы наценок:";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(15, 206);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(350, 17);
			this.radioButton1.TabIndex = 12;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Процент наценки применяется, если все условия выполняются";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(15, 229);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(396, 17);
			this.radioButton2.TabIndex = 13;
			this.radioButton2.Text = "Процент наценки применяется, если хотя бы одно условие выполняется";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// ralraRexLabel4
			// 
			this.ralraRexLabel4.AutoSize = true;
			this.ralraRexLabel4.Location = new System.Drawing.Point(12, 190);
			this.ralraRexLabel4.Name = "ralraRexLabel4";
			this.ralraRexLabel4.Size = new System.Drawing.Size(168, 13);
			this.ralraRexLabel4.TabIndex = 11;
			this.ralraRexLabel4.Text = "Правило объединения условий:";
			// 
			// chbIncludeSupplierAdprice
			// 
			this.chbIncludeSupplierAdprice.Location = new System.Drawing.Point(15, 143);
			this.chbIncludeSupplierAdprice.Name = "chbIncludeSupplierAdprice";
			this.chbIncludeSupplierAdprice.Size = new System.Drawing.Size(395, 34);
			this.chbIncludeSupplierAdprice.TabIndex = 10;
			this.chbIncludeSupplierAdprice.Text = "Учитывать % наценки оптовый, при контроле превышения максимального % наценки";
			this.chbIncludeSupplierAdprice.UseVisualStyleBackColor = true;
			// 
			// edtMaxPercent
			// 
			this.edtMaxPercent.DecimalPlaces = 2;
			this.edtMaxPercent.DecimalSeparator = '.';
			this.edtMaxPercent.Location = new System.Drawing.Point(170, 117);
			this.edtMaxPercent.MaxLength = 18;
			this.edtMaxPercent.Name = "edtMaxPercent";
			this.edtMaxPercent.Nullable = false;
			this.edtMaxPercent.Positive = true;
			this.edtMaxPercent.Size = new System.Drawing.Size(240, 20);
			this.edtMaxPercent.TabIndex = 9;
			this.edtMaxPercent.Text = "0.00";
			this.edtMaxPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.edtMaxPercent.ThousandSeparator = ' ';
			this.edtMaxPercent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
			this.edtMaxPercent.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			// 
			// ralraRexLabel5
			// 
			this.ralraRexLabel5.AutoSize = true;
			this.ralraRexLabel5.Location = new System.Drawing.Point(12, 120);
			this.ralraRexLabel5.Name = "ralraRexLabel5";
			this.ralraRexLabel5.Size = new System.Drawing.Size(118, 13);
			this.ralraRexLabel5.TabIndex = 8;
			this.ralraRexLabel5.Text = "Предельный процент:";
			// 
			// edtMinPercent
			// 
			this.edtMinPercent.DecimalPlaces = 2;
			this.edtMinPercent.DecimalSeparator = '.';
			this.edtMinPercent.Location = new System.Drawing.Point(170, 91);
			this.edtMinPercent.MaxLength = 18;
			this.edtMinPercent.Name = "edtMinPercent";
			this.edtMinPercent.Nullable = false;
			this.edtMinPercent.Positive = true;
			this.edtMinPercent.Size = new System.Drawing.Size(240, 20);
			this.edtMinPercent.TabIndex = 7;
			this.edtMinPercent.Text = "0.00";
			this.edtMinPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.edtMinPercent.ThousandSeparator = ' ';
			this.edtMinPercent.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
			this.edtMinPercent.Value = new decimal(new int[] {
			0,
			0,
			0,
			131072});
			// 
			// ralraRexLabel6
			// 
			this.ralraRexLabel6.AutoSize = true;
			this.ralraRexLabel6.Location = new System.Drawing.Point(12, 94);
			this.ralraRexLabel6.Name = "ralraRexLabel6";
			this.ralraRexLabel6.Size = new System.Drawing.Size(127, 13);
			this.ralraRexLabel6.TabIndex = 6;
			this.ralraRexLabel6.Text = "Минимальный процент:";
			// 
			// AdpriceScaleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(422, 308);
			this.Controls.Add(this.edtMinPercent);
			this.Controls.Add(this.ralraRexLabel6);
			this.Controls.Add(this.chbIncludeSupplierAdprice);
			this.Controls.Add(this.edtMaxPercent);
			this.Controls.Add(this.ralraRexLabel5);
			this.Controls.Add(this.ralraRexLabel4);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.ralraRexLabel3);
			this.Controls.Add(this.ucMetaPluginSelect1);
			this.Controls.Add(this.edtAdpricePercent);
			this.Controls.Add(this.ralraRexLabel2);
			this.Controls.Add(this.edtPriority);
			this.Controls.Add(this.ralraRexLabel1);
			this.Controls.Add(this.ucButtonsPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "AdpriceScaleForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Шкала наценок";
			((System.ComponentModel.ISupportInitialize)(this.edtPriority)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtAdpricePercent)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ralraRex.MetaData.Core.UCButtonsPanel ucButtonsPanel;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
		private ralraRex.Controls.NewControls.ralraRexNumericEdit edtPriority;
		private ralraRex.Controls.NewControls.ralraRexNumericEdit edtAdpricePercent;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
		private ralraRex.MetaData.Client.UCMetaPluginSelect ucMetaPluginSelect1;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel3;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel4;
		private System.Windows.Forms.CheckBox chbIncludeSupplierAdprice;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox edtMaxPercent;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel5;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox edtMinPercent;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel6;
	}
}
