namespace ralraRex.SyteTor.Client
{
	partial class PriceListItemForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.ucGoods2 = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.lbGoods = new System.Windows.Forms.Label();
			this.lbMinAdprice = new System.Windows.Forms.Label();
			this.lbMaxAdprice = new System.Windows.Forms.Label();
			this.lbPrice = new System.Windows.Forms.Label();
			this.nbMinAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.nbMaxAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.nbPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.pBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point(392, 3);
			// 
			// bCancel
			// 
			this.bCancel.Location = new System.Drawing.Point(467, 3);
			// 
			// bSave
			// 
			this.bSave.Location = new System.Drawing.Point(317, 3);
			// 
			// pBottom
			// 
			this.pBottom.Location = new System.Drawing.Point(0, 123);
			this.pBottom.Size = new System.Drawing.Size(545, 29);
			// 
			// bPrev
			// 
			this.bPrev.Location = new System.Drawing.Point(149, 3);
			// 
			// bNext
			// 
			this.bNext.Location = new System.Drawing.Point(233, 3);
			// 
			// ucGoods2
			// 
			this.ucGoods2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucGoods2.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.SelectClear;
			this.ucGoods2.Location = new System.Drawing.Point(160, 12);
			this.ucGoods2.Mnemocode = "GOODS2";
			this.ucGoods2.Name = "ucGoods2";
			this.ucGoods2.Size = new System.Drawing.Size(377, 31);
			this.ucGoods2.TabIndex = 4;
			// 
			// lbGoods
			// 
			this.lbGoods.AutoSize = true;
			this.lbGoods.Location = new System.Drawing.Point(10, 16);
			this.lbGoods.Name = "lbGoods";
			this.lbGoods.Size = new System.Drawing.Size(87, 13);
			this.lbGoods.TabIndex = 8;
			this.lbGoods.Text = "Номенклатура :";
			// 
			// lbMinAdprice
			// 
			this.lbMinAdprice.AutoSize = true;
			this.lbMinAdprice.Location = new System.Drawing.Point(8, 43);
			this.lbMinAdprice.Name = "lbMinAdprice";
			this.lbMinAdprice.Size = new System.Drawing.Size(143, 13);
			this.lbMinAdprice.TabIndex = 9;
			this.lbMinAdprice.Text = "Минимальная наценка, % :";
			// 
			// lbMaxAdprice
			// 
			this.lbMaxAdprice.AutoSize = true;
			this.lbMaxAdprice.Location = new System.Drawing.Point(7, 69);
			this.lbMaxAdprice.Name = "lbMaxAdprice";
			this.lbMaxAdprice.Size = new System.Drawing.Size(149, 13);
			this.lbMaxAdprice.TabIndex = 10;
			this.lbMaxAdprice.Text = "Максимальная наценка, % :";
			// 
			// lbPrice
			// 
			this.lbPrice.AutoSize = true;
			this.lbPrice.Location = new System.Drawing.Point(9, 95);
			this.lbPrice.Name = "lbPrice";
			this.lbPrice.Size = new System.Drawing.Size(133, 13);
			this.lbPrice.TabIndex = 11;
			this.lbPrice.Text = "Рекомендованная цена :";
			// 
			// nbMinAdprice
			// 
			this.nbMinAdprice.DecimalPlaces = 2;
			this.nbMinAdprice.DecimalSeparator = '.';
			this.nbMinAdprice.Location = new System.Drawing.Point(160, 40);
			this.nbMinAdprice.MaxLength = 18;
			this.nbMinAdprice.Name = "nbMinAdprice";
			this.nbMinAdprice.Positive = false;
			this.nbMinAdprice.Size = new System.Drawing.Size(377, 20);
			this.nbMinAdprice.TabIndex = 12;
			this.nbMinAdprice.Text = "0.00";
			this.nbMinAdprice.ThousandSeparator = ' ';
			this.nbMinAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
			this.nbMinAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// nbMaxAdprice
			// 
			this.nbMaxAdprice.DecimalPlaces = 2;
			this.nbMaxAdprice.DecimalSeparator = '.';
			this.nbMaxAdprice.Location = new System.Drawing.Point(160, 66);
			this.nbMaxAdprice.MaxLength = 18;
			this.nbMaxAdprice.Name = "nbMaxAdprice";
			this.nbMaxAdprice.Positive = false;
			this.nbMaxAdprice.Size = new System.Drawing.Size(377, 20);
			this.nbMaxAdprice.TabIndex = 13;
			this.nbMaxAdprice.Text = "0.00";
			this.nbMaxAdprice.ThousandSeparator = ' ';
			this.nbMaxAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
			this.nbMaxAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// nbPrice
			// 
			this.nbPrice.DecimalPlaces = 2;
			this.nbPrice.DecimalSeparator = '.';
			this.nbPrice.Location = new System.Drawing.Point(160, 92);
			this.nbPrice.MaxLength = 18;
			this.nbPrice.Name = "nbPrice";
			this.nbPrice.Positive = false;
			this.nbPrice.Size = new System.Drawing.Size(377, 20);
			this.nbPrice.TabIndex = 14;
			this.nbPrice.Text = "0.00";
			this.nbPrice.ThousandSeparator = ' ';
			this.nbPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
			this.nbPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// PriceListItemForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(545, 152);
			this.Controls.Add(this.nbPrice);
			this.Controls.Add(this.nbMaxAdprice);
			this.Controls.Add(this.nbMinAdprice);
			this.Controls.Add(this.lbPrice);
			this.Controls.Add(this.lbMaxAdprice);
			this.Controls.Add(this.lbMinAdprice);
			this.Controls.Add(this.lbGoods);
			this.Controls.Add(this.ucGoods2);
			this.Name = "PriceListItemForm";
			this.Text = "Строка акционного прайс-листа";
			this.Controls.SetChildIndex(this.pBottom, 0);
			this.Controls.SetChildIndex(this.ucGoods2, 0);
			this.Controls.SetChildIndex(this.lbGoods, 0);
			this.Controls.SetChildIndex(this.lbMinAdprice, 0);
			this.Controls.SetChildIndex(this.lbMaxAdprice, 0);
			this.Controls.SetChildIndex(this.lbPrice, 0);
			this.Controls.SetChildIndex(this.nbMinAdprice, 0);
			this.Controls.SetChildIndex(this.nbMaxAdprice, 0);
			this.Controls.SetChildIndex(this.nbPrice, 0);
			this.pBottom.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private ralraRex.MetaData.Client.UCMetaPluginSelect ucGoods2;
		private System.Windows.Forms.Label lbGoods;
		private System.Windows.Forms.Label lbMinAdprice;
		private System.Windows.Forms.Label lbMaxAdprice;
		private System.Windows.Forms.Label lbPrice;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbMinAdprice;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbMaxAdprice;
		private ralraRex.CommonEx.Controls.ralraRexNumericBox nbPrice;
	}
}
