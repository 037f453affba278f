namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionGoodsGroups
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.mpsItems = new ralraRex.MetaData.Client.UCPluginMultiSelect();
			this.SuspendLayout();
			// 
			// mpsItems
			// 
			this.mpsItems.AllowSaveState = false;
			this.mpsItems.Caption = "Использовать специальный расчет для следующих групп товаров";
			this.mpsItems.Location = new System.Drawing.Point(18, 20);
			this.mpsItems.Mnemocode = "GOODS_GROUP";
			this.mpsItems.MultiSelect = true;
			this.mpsItems.Name = "mpsItems";
			this.mpsItems.Pinnable = true;
			this.mpsItems.Size = new System.Drawing.Size(384, 103);
			this.mpsItems.TabIndex = 4;
			this.mpsItems.TabStop = false;
			// 
			// UCSysOptionGoodsGroups
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mpsItems);
			this.Name = "UCSysOptionGoodsGroups";
			this.Size = new System.Drawing.Size(419, 140);
			this.ResumeLayout(false);
		}

		#endregion

		private ralraRex.MetaData.Client.UCPluginMultiSelect mpsItems;
	}
}
