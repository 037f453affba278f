/*
 * Combines a checkbox at the left with a 16×16 coin picture beside it in a 34×16 control. The
 * checkbox field is public, so callers read and set its state directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCasherNew.Properties;
using ralraRex.ARMCommon.Controls;

namespace ralraRex.ARMCasherNew.Controls
{
    public class UCLogoCoinCheckBox : UserControl
    {
        private IContainer components;
        private PictureBox pictureBoxLogoCoin;
        public ARMCheckBox chkLogoCoin;

        public UCLogoCoinCheckBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBoxLogoCoin = new PictureBox();
            this.chkLogoCoin = new ARMCheckBox();
            ((ISupportInitialize)(this.pictureBoxLogoCoin)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogoCoin
            // 
            this.pictureBoxLogoCoin.BackgroundImage = Properties.Resources.LogoCoin16;
            this.pictureBoxLogoCoin.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBoxLogoCoin.Location = new Point(17, 0);
            this.pictureBoxLogoCoin.Name = "pictureBoxLogoCoin";
            this.pictureBoxLogoCoin.Size = new Size(16, 16);
            this.pictureBoxLogoCoin.TabIndex = 37;
            this.pictureBoxLogoCoin.TabStop = false;
            // 
            // chkLogoCoin
            // 
            this.chkLogoCoin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.chkLogoCoin.AutoSize = true;
            this.chkLogoCoin.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.chkLogoCoin.Location = new Point(1, 2);
            this.chkLogoCoin.Name = "chkLogoCoin";
            this.chkLogoCoin.Size = new Size(15, 14);
            this.chkLogoCoin.TabIndex = 36;
            this.chkLogoCoin.UseVisualStyleBackColor = true;
            // 
            // UCLogoCoinCheckBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxLogoCoin);
            this.Controls.Add(this.chkLogoCoin);
            this.Name = "UCLogoCoinCheckBox";
            this.Size = new Size(34, 16);
            ((ISupportInitialize)(this.pictureBoxLogoCoin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
