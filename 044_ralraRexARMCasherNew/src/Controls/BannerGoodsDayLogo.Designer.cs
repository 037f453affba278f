namespace ralraRex.ARMCasherNew.Controls
{
    partial class BannerGoodsDayLogo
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
            this.SuspendLayout();
            // 
            // BannerGoodsDayLogo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ralraRex.ARMCasherNew.Properties.Resources.BannerGoodsDayLogo;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Name = "BannerGoodsDayLogo";
            this.Size = new System.Drawing.Size(304, 304);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
