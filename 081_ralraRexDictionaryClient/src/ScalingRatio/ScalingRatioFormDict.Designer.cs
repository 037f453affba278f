#region

using ralraRex.CommonEx.Controls;

#endregion

namespace ralraRex.Dictionary.Client.ScalingRatio
{
	partial class ScalingRatioFormDict
	{
		private System.ComponentModel.IContainer components = null;
		private ralraRexNumericBox neDenominator;
		private ralraRexNumericBox neNumerator;
		private MetaPluginDictionarySelectControl mpsUnit;
		private System.Windows.Forms.Label lblDenominator;
		private System.Windows.Forms.Label lblNumerator;
		private System.Windows.Forms.Label lblUnit;
		private System.Windows.Forms.Label label1;
		private ralraRexNumericBox conversionFactor;
		private System.Windows.Forms.TextBox tbAlias;
		private System.Windows.Forms.Label ralraRexLabel1;
		private MetaPluginDictionarySelectControl mpsGoods;
		private System.Windows.Forms.Label label2;

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.neDenominator = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neNumerator = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.mpsUnit = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.lblDenominator = new System.Windows.Forms.Label();
			this.lblNumerator = new System.Windows.Forms.Label();
			this.lblUnit = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.conversionFactor = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.tbAlias = new System.Windows.Forms.TextBox();
			this.ralraRexLabel1 = new System.Windows.Forms.Label();
			this.mpsGoods = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.label2 = new System.Windows.Forms.Label();
			this.pBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point(399, 3);
			// 
			// bCancel
			// 
			this.bCancel.Location = new System.Drawing.Point(474, 3);
			// 
			// bSave
			// 
			this.bSave.Location = new System.Drawing.Point(324, 3);
			// 
			// pBottom
			// 
			this.pBottom.Location = new System.Drawing.Point(0, 173);
			this.pBottom.Size = new System.Drawing.Size(552, 29);
			this.pBottom.TabIndex = 12;
			// 
			// bPrev
			// 
			this.bPrev.Location = new System.Drawing.Point(156, 3);
			// 
			// bNext
			// 
			this.bNext.Location = new System.Drawing.Point(240, 3);
			// 
			// neDenominator
			// 
			this.neDenominator.DecimalPlaces = 0;
			this.neDenominator.DecimalSeparator = ',';
			this.neDenominator.Location = new System.Drawing.Point(102, 110);
			this.neDenominator.MaxLength = 7;
			this.neDenominator.Name = "neDenominator";
			this.neDenominator.Positive = true;
			this.neDenominator.Size = new System.Drawing.Size(436, 20);
			this.neDenominator.TabIndex = 9;
			this.neDenominator.Text = "0";
			this.neDenominator.ThousandSeparator = ' ';
			this.neDenominator.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Unsigned;
			this.neDenominator.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// neNumerator
			// 
			this.neNumerator.DecimalPlaces = 0;
			this.neNumerator.DecimalSeparator = ',';
			this.neNumerator.Location = new System.Drawing.Point(102, 84);
			this.neNumerator.MaxLength = 7;
			this.neNumerator.Name = "neNumerator";
			this.neNumerator.Positive = true;
			this.neNumerator.Size = new System.Drawing.Size(436, 20);
			this.neNumerator.TabIndex = 7;
			this.neNumerator.TabStop = false;
			this.neNumerator.Text = "0";
			this.neNumerator.ThousandSeparator = ' ';
			this.neNumerator.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Unsigned;
			this.neNumerator.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// mpsUnit
			// 
			this.mpsUnit.BackColor = System.Drawing.SystemColors.Window;
			this.mpsUnit.ClearTextOnValidatingIfValueIsEmpty = true;
			this.mpsUnit.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.All;
			this.mpsUnit.FocusAfterSelectEntity = false;
			this.mpsUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.mpsUnit.Location = new System.Drawing.Point(102, 32);
			this.mpsUnit.Name = "mpsUnit";
			this.mpsUnit.PluginMnemocode = "UNIT";
			this.mpsUnit.ReadOnly = true;
			this.mpsUnit.SelectNextControlAfterSelectEntity = true;
			this.mpsUnit.Size = new System.Drawing.Size(436, 20);
			this.mpsUnit.TabIndex = 3;
			this.mpsUnit.UseEnterToOpenPlugin = true;
			this.mpsUnit.UseSpaceToOpenPlugin = true;
			// 
			// lblDenominator
			// 
			this.lblDenominator.AutoSize = true;
			this.lblDenominator.Location = new System.Drawing.Point(12, 112);
			this.lblDenominator.Name = "lblDenominator";
			this.lblDenominator.Size = new System.Drawing.Size(78, 13);
			this.lblDenominator.TabIndex = 8;
			this.lblDenominator.Text = "Знаменатель:";
			// 
			// lblNumerator
			// 
			this.lblNumerator.AutoSize = true;
			this.lblNumerator.Location = new System.Drawing.Point(12, 86);
			this.lblNumerator.Name = "lblNumerator";
			this.lblNumerator.Size = new System.Drawing.Size(65, 13);
			this.lblNumerator.TabIndex = 6;
			this.lblNumerator.Text = "Числитель:";
			// 
			// lblUnit
			// 
			this.lblUnit.AutoSize = true;
			this.lblUnit.Location = new System.Drawing.Point(12, 35);
			this.lblUnit.Name = "lblUnit";
			this.lblUnit.Size = new System.Drawing.Size(85, 13);
			this.lblUnit.TabIndex = 2;
			this.lblUnit.Text = "Ед. измерения:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 140);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(259, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Коэффициент пересчета при печати штрих кодов:";
			// 
			// conversionFactor
			// 
			this.conversionFactor.DecimalPlaces = 0;
			this.conversionFactor.DecimalSeparator = ',';
			this.conversionFactor.Location = new System.Drawing.Point(277, 138);
			this.conversionFactor.MaxLength = 7;
			this.conversionFactor.Name = "conversionFactor";
			this.conversionFactor.Positive = true;
			this.conversionFactor.Size = new System.Drawing.Size(261, 20);
			this.conversionFactor.TabIndex = 11;
			this.conversionFactor.TabStop = false;
			this.conversionFactor.Text = "0";
			this.conversionFactor.ThousandSeparator = ' ';
			this.conversionFactor.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Unsigned;
			this.conversionFactor.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// tbAlias
			// 
			this.tbAlias.Location = new System.Drawing.Point(102, 58);
			this.tbAlias.MaxLength = 30;
			this.tbAlias.Name = "tbAlias";
			this.tbAlias.Size = new System.Drawing.Size(436, 20);
			this.tbAlias.TabIndex = 5;
			this.tbAlias.TabStop = false;
			// 
			// ralraRexLabel1
			// 
			this.ralraRexLabel1.AutoSize = true;
			this.ralraRexLabel1.Location = new System.Drawing.Point(11, 61);
			this.ralraRexLabel1.Name = "ralraRexLabel1";
			this.ralraRexLabel1.Size = new System.Drawing.Size(86, 13);
			this.ralraRexLabel1.TabIndex = 4;
			this.ralraRexLabel1.Text = "Наименование:";
			// 
			// mpsGoods
			// 
			this.mpsGoods.BackColor = System.Drawing.SystemColors.Window;
			this.mpsGoods.ClearTextOnValidatingIfValueIsEmpty = true;
			this.mpsGoods.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.All;
			this.mpsGoods.FocusAfterSelectEntity = true;
			this.mpsGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.mpsGoods.Location = new System.Drawing.Point(102, 6);
			this.mpsGoods.Name = "mpsGoods";
			this.mpsGoods.PluginMnemocode = "GOODS2";
			this.mpsGoods.ReadOnly = true;
			this.mpsGoods.SelectNextControlAfterSelectEntity = false;
			this.mpsGoods.Size = new System.Drawing.Size(436, 20);
			this.mpsGoods.TabIndex = 1;
			this.mpsGoods.TabStop = false;
			this.mpsGoods.UseEnterToOpenPlugin = true;
			this.mpsGoods.UseSpaceToOpenPlugin = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Товар:";
			// 
			// ScalingRatioFormDict
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(552, 202);
			this.Controls.Add(this.mpsGoods);
			this.Controls.Add(this.tbAlias);
			this.Controls.Add(this.conversionFactor);
			this.Controls.Add(this.neDenominator);
			this.Controls.Add(this.neNumerator);
			this.Controls.Add(this.mpsUnit);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ralraRexLabel1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblDenominator);
			this.Controls.Add(this.lblNumerator);
			this.Controls.Add(this.lblUnit);
			this.Name = "ScalingRatioFormDict";
			this.Controls.SetChildIndex(this.lblUnit, 0);
			this.Controls.SetChildIndex(this.lblNumerator, 0);
			this.Controls.SetChildIndex(this.lblDenominator, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.ralraRexLabel1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.pBottom, 0);
			this.Controls.SetChildIndex(this.mpsUnit, 0);
			this.Controls.SetChildIndex(this.neNumerator, 0);
			this.Controls.SetChildIndex(this.neDenominator, 0);
			this.Controls.SetChildIndex(this.conversionFactor, 0);
			this.Controls.SetChildIndex(this.tbAlias, 0);
			this.Controls.SetChildIndex(this.mpsGoods, 0);
			this.pBottom.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
