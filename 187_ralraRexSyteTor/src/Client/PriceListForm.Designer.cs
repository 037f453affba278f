namespace ralraRex.SyteTor.Client
{
	partial class PriceListForm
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
			this.tbCode = new System.Windows.Forms.TextBox();
			this.tbName = new System.Windows.Forms.TextBox();
			this.lbCode = new System.Windows.Forms.Label();
			this.lbName = new System.Windows.Forms.Label();
			this.ucPricingModel = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.label2 = new System.Windows.Forms.Label();
			this.pBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point(407, 3);
			// 
			// bCancel
			// 
			this.bCancel.Location = new System.Drawing.Point(482, 3);
			// 
			// bSave
			// 
			this.bSave.Location = new System.Drawing.Point(332, 3);
			// 
			// pBottom
			// 
			this.pBottom.Location = new System.Drawing.Point(0, 121);
			this.pBottom.Size = new System.Drawing.Size(560, 29);
			// 
			// bPrev
			// 
			this.bPrev.Location = new System.Drawing.Point(164, 3);
			// 
			// bNext
			// 
			this.bNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bNext.Location = new System.Drawing.Point(248, 3);
			// 
			// tbCode
			// 
			this.tbCode.Location = new System.Drawing.Point(162, 22);
			this.tbCode.Name = "tbCode";
			this.tbCode.Size = new System.Drawing.Size(393, 20);
			this.tbCode.TabIndex = 1;
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(162, 48);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(393, 20);
			this.tbName.TabIndex = 2;
			// 
			// lbCode
			// 
			this.lbCode.AutoSize = true;
			this.lbCode.Location = new System.Drawing.Point(127, 25);
			this.lbCode.Name = "lbCode";
			this.lbCode.Size = new System.Drawing.Size(29, 13);
			this.lbCode.TabIndex = 3;
			this.lbCode.Text = "Код:";
			this.lbCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbName
			// 
			this.lbName.AutoSize = true;
			this.lbName.Location = new System.Drawing.Point(70, 48);
			this.lbName.Name = "lbName";
			this.lbName.Size = new System.Drawing.Size(86, 13);
			this.lbName.TabIndex = 4;
			this.lbName.Text = "Наименование:";
			// 
			// ucPricingModel
			// 
			this.ucPricingModel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucPricingModel.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.SelectClear;
			this.ucPricingModel.Location = new System.Drawing.Point(162, 74);
			this.ucPricingModel.Mnemocode = "PRICING_PRICING_MODEL";
			this.ucPricingModel.Name = "ucPricingModel";
			this.ucPricingModel.Size = new System.Drawing.Size(377, 21);
			this.ucPricingModel.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(14, 74);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(142, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Модель ценообразования:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PriceListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 150);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ucPricingModel);
			this.Controls.Add(this.lbName);
			this.Controls.Add(this.lbCode);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.tbCode);
			this.Name = "PriceListForm";
			this.Text = "Акционный прайс-лист";
			this.Controls.SetChildIndex(this.pBottom, 0);
			this.Controls.SetChildIndex(this.tbCode, 0);
			this.Controls.SetChildIndex(this.tbName, 0);
			this.Controls.SetChildIndex(this.lbCode, 0);
			this.Controls.SetChildIndex(this.lbName, 0);
			this.Controls.SetChildIndex(this.ucPricingModel, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.pBottom.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TextBox tbCode;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label lbCode;
		private System.Windows.Forms.Label lbName;
		private ralraRex.MetaData.Client.UCMetaPluginSelect ucPricingModel;
		private System.Windows.Forms.Label label2;
	}
}
