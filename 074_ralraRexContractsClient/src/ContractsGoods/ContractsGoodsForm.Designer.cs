using System;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    partial class ContractsGoodsForm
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.GoodsSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.NumericEditQuantity = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.NumericEditPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.chbIsTN = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lProducer = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textSpecName = new System.Windows.Forms.TextBox();
            this.textSpecProducer = new System.Windows.Forms.TextBox();
            this.textSpecUnit = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.mpContractor = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label8 = new System.Windows.Forms.Label();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(263, 2);
            this.bOK.Size = new System.Drawing.Size(75, 25);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(338, 2);
            this.bCancel.Size = new System.Drawing.Size(75, 25);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(188, 2);
            this.bSave.Size = new System.Drawing.Size(75, 25);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 203);
            this.pBottom.Margin = new System.Windows.Forms.Padding(2);
            this.pBottom.Padding = new System.Windows.Forms.Padding(2);
            this.pBottom.Size = new System.Drawing.Size(415, 29);
            this.pBottom.TabIndex = 9;
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(20, 2);
            this.bPrev.Size = new System.Drawing.Size(84, 25);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(104, 2);
            this.bNext.Size = new System.Drawing.Size(84, 25);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Товар:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 80);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Количество по договору:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 104);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Цена по договору:";
            // 
            // GoodsSelector
            // 
            this.GoodsSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.GoodsSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.BeginInclude;
            this.GoodsSelector.FocusAfterSelectEntity = true;
            this.GoodsSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.GoodsSelector.Location = new System.Drawing.Point(57, 6);
            this.GoodsSelector.Name = "GoodsSelector";
            this.GoodsSelector.PluginMnemocode = "GOODS2";
            this.GoodsSelector.SelectNextControlAfterSelectEntity = false;
            this.GoodsSelector.Size = new System.Drawing.Size(299, 20);
            this.GoodsSelector.TabIndex = 1;
            this.GoodsSelector.UseEnterToOpenPlugin = true;
            this.GoodsSelector.UseSpaceToOpenPlugin = true;
            this.GoodsSelector.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.GoodsSelector_BeforePluginShow);
            this.GoodsSelector.ValueChanged += GoodsSelector_ValueChanged;
            // 
            // NumericEditQuantity
            // 
            this.NumericEditQuantity.DecimalPlaces = 0;
            this.NumericEditQuantity.DecimalSeparator = '.';
            this.NumericEditQuantity.Location = new System.Drawing.Point(170, 80);
            this.NumericEditQuantity.Margin = new System.Windows.Forms.Padding(2);
            this.NumericEditQuantity.MaxLength = 18;
            this.NumericEditQuantity.Name = "NumericEditQuantity";
            this.NumericEditQuantity.Nullable = false;
            this.NumericEditQuantity.Positive = true;
            this.NumericEditQuantity.Size = new System.Drawing.Size(83, 20);
            this.NumericEditQuantity.TabIndex = 6;
            this.NumericEditQuantity.Text = "0";
            this.NumericEditQuantity.ThousandSeparator = ' ';
            this.NumericEditQuantity.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Common;
            this.NumericEditQuantity.Value = 0M;
            // 
            // NumericEditPrice
            // 
            this.NumericEditPrice.DecimalPlaces = 2;
            this.NumericEditPrice.DecimalSeparator = '.';
            this.NumericEditPrice.Location = new System.Drawing.Point(170, 104);
            this.NumericEditPrice.Margin = new System.Windows.Forms.Padding(2);
            this.NumericEditPrice.MaxLength = 18;
            this.NumericEditPrice.Name = "NumericEditPrice";
            this.NumericEditPrice.Nullable = false;
            this.NumericEditPrice.Positive = true;
            this.NumericEditPrice.Size = new System.Drawing.Size(83, 20);
            this.NumericEditPrice.TabIndex = 8;
            this.NumericEditPrice.Text = "0.00";
            this.NumericEditPrice.ThousandSeparator = ' ';
            this.NumericEditPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Common;
            this.NumericEditPrice.Value = 0.00M;
            // 
            // chbIsTN
            // 
            this.chbIsTN.AutoSize = true;
            this.chbIsTN.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbIsTN.Location = new System.Drawing.Point(362, 8);
            this.chbIsTN.Name = "chbIsTN";
            this.chbIsTN.Size = new System.Drawing.Size(41, 17);
            this.chbIsTN.TabIndex = 2;
            this.chbIsTN.Text = "ТН";
            this.chbIsTN.UseVisualStyleBackColor = true;
            this.chbIsTN.CheckedChanged += new System.EventHandler(this.ChbIsTnCheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Производитель:";
            // 
            // lProducer
            // 
            this.lProducer.AutoSize = true;
            this.lProducer.Location = new System.Drawing.Point(108, 36);
            this.lProducer.Name = "lProducer";
            this.lProducer.Size = new System.Drawing.Size(35, 13);
            this.lProducer.TabIndex = 4;
            this.lProducer.Text = "label5";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 132);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(155, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Наименование по контракту:";
            // 
            // textSpecName
            // 
            this.textSpecName.Location = new System.Drawing.Point(170, 129);
            this.textSpecName.Name = "textSpecName";
            this.textSpecName.Size = new System.Drawing.Size(228, 20);
            this.textSpecName.TabIndex = 11;
            // 
            // textSpecProducer
            // 
            this.textSpecProducer.Location = new System.Drawing.Point(170, 152);
            this.textSpecProducer.Name = "textSpecProducer";
            this.textSpecProducer.Size = new System.Drawing.Size(228, 20);
            this.textSpecProducer.TabIndex = 12;
            // 
            // textSpecUnit
            // 
            this.textSpecUnit.Location = new System.Drawing.Point(170, 55);
            this.textSpecUnit.Name = "textSpecUnit";
            this.textSpecUnit.Size = new System.Drawing.Size(83, 20);
            this.textSpecUnit.TabIndex = 13;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 155);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(158, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Производитель по контракту:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 58);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(154, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Ед. измерения по контракту:";
            // 
            // mpContractor
            // 
            this.mpContractor.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpContractor.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.BeginInclude;
            this.mpContractor.FocusAfterSelectEntity = true;
            this.mpContractor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpContractor.Location = new System.Drawing.Point(170, 175);
            this.mpContractor.Name = "mpContractor";
            this.mpContractor.PluginMnemocode = "CONTRACTOR";
            this.mpContractor.SelectNextControlAfterSelectEntity = false;
            this.mpContractor.Size = new System.Drawing.Size(228, 20);
            this.mpContractor.TabIndex = 16;
            this.mpContractor.UseEnterToOpenPlugin = true;
            this.mpContractor.UseSpaceToOpenPlugin = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 178);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "Контрагент-получатель:";
            // 
            // ContractsGoodsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 232);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.mpContractor);
            this.Controls.Add(this.textSpecUnit);
            this.Controls.Add(this.textSpecProducer);
            this.Controls.Add(this.textSpecName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lProducer);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.GoodsSelector);
            this.Controls.Add(this.chbIsTN);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.NumericEditPrice);
            this.Controls.Add(this.NumericEditQuantity);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label7);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ContractsGoodsForm";
            this.Text = "ContractsGoodsForm";
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.NumericEditQuantity, 0);
            this.Controls.SetChildIndex(this.NumericEditPrice, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.chbIsTN, 0);
            this.Controls.SetChildIndex(this.GoodsSelector, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.lProducer, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.textSpecName, 0);
            this.Controls.SetChildIndex(this.textSpecProducer, 0);
            this.Controls.SetChildIndex(this.textSpecUnit, 0);
            this.Controls.SetChildIndex(this.mpContractor, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
