namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmCompensatedDiscount
    {
        private System.ComponentModel.IContainer components = null;

        public ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdCompensatedDiscount;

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
            this.grdCompensatedDiscount = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.SuspendLayout();
            // 
            // grdCompensatedDiscount
            // 
            this.grdCompensatedDiscount.ApplyMarginSortByDefault = false;
            this.grdCompensatedDiscount.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdCompensatedDiscount.DataSource = null;
            this.grdCompensatedDiscount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCompensatedDiscount.Location = new System.Drawing.Point(0, 0);
            this.grdCompensatedDiscount.Margin = new System.Windows.Forms.Padding(5);
            this.grdCompensatedDiscount.Mnemocode = "DISCOUNT_DETAIL";
            this.grdCompensatedDiscount.Name = "grdCompensatedDiscount";
            this.grdCompensatedDiscount.ObjectList = null;
            this.grdCompensatedDiscount.SearchingEnabled = false;
            this.grdCompensatedDiscount.Size = new System.Drawing.Size(721, 267);
            this.grdCompensatedDiscount.TabIndex = 4;
            this.grdCompensatedDiscount.TabStop = false;
            this.grdCompensatedDiscount.Tag = "";
            this.grdCompensatedDiscount.Click += new System.EventHandler(this.grdCompensatedDiscount_Click);
            // 
            // FrmCompensatedDiscount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(721, 310);
            this.Controls.Add(this.grdCompensatedDiscount);
            this.Name = "FrmCompensatedDiscount";
            this.Text = "Компенсируемые скидки";
            this.Controls.SetChildIndex(this.grdCompensatedDiscount, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
