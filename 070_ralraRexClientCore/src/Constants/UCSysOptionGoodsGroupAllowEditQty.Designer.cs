namespace ralraRex.Client.Core.Constants
{
    partial class UCSysOptionGoodsGroupAllowEditQty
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.GoodsGroupGrid = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.SuspendLayout();
            // 
            // GoodsGroupGrid
            // 
            this.GoodsGroupGrid.AllowSaveState = false;
            this.GoodsGroupGrid.Caption = "";
            this.GoodsGroupGrid.Location = new System.Drawing.Point(5, 33);
            this.GoodsGroupGrid.Margin = new System.Windows.Forms.Padding(5);
            this.GoodsGroupGrid.Mnemocode = "GOODS_GROUP";
            this.GoodsGroupGrid.MultiSelect = true;
            this.GoodsGroupGrid.Name = "GoodsGroup";
            this.GoodsGroupGrid.Pinnable = false;
            this.GoodsGroupGrid.Size = new System.Drawing.Size(512, 127);
            this.GoodsGroupGrid.TabIndex = 3;
            this.GoodsGroupGrid.TabStop = false;
            // 
            // UCSysOptionGoodsGroupAllowEditQty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GoodsGroupGrid);
            this.Name = "UCSysOptionGoodsGroupAllowEditQty";
            this.Size = new System.Drawing.Size(523, 341);
            this.ResumeLayout(false);

        }

        #endregion

        private MetaData.Client.UCPluginMultiSelect GoodsGroupGrid;
    }
}
