#region Using directives

using System.Drawing;
using System.Windows.Forms;

using ralraRex.MetaData.Client;


#endregion

namespace ralraRex.Request.Calculation.Client.Controls
{
	partial class GoodsGroupControl
	{
		private System.ComponentModel.IContainer components = null;

		private UCPluginMultiSelect mpsGoodsGroup;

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
            this.mpsGoodsGroup = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.SuspendLayout();
            // 
            // mpsGoodsGroup
            // 
            this.mpsGoodsGroup.AllowSaveState = false;
            this.mpsGoodsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mpsGoodsGroup.Caption = "Группы товаров";
            this.mpsGoodsGroup.Location = new System.Drawing.Point(3, 3);
            this.mpsGoodsGroup.Mnemocode = "GOODS_GROUP";
            this.mpsGoodsGroup.Name = "mpsGoodsGroup";
            this.mpsGoodsGroup.Size = new System.Drawing.Size(250, 115);
            this.mpsGoodsGroup.TabIndex = 4;
            // 
            // GoodsGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mpsGoodsGroup);
            this.Name = "GoodsGroupControl";
            this.Size = new System.Drawing.Size(261, 119);
            this.ResumeLayout(false);

		}

		#endregion

	}
}
