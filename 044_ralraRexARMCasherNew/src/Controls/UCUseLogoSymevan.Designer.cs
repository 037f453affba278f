using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Controls
{
    partial class UСLogoSymevanCheckBox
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
            this.pictureBoxLogoSymevan = new System.Windows.Forms.PictureBox();
            this.chkLogoSymevan = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoSymevan)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogoSymevan
            // 
            this.pictureBoxLogoSymevan.BackgroundImage = ralraRex.ARMCasherNew.Properties.Resources.LogoProaptekaBlue16;
            this.pictureBoxLogoSymevan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxLogoSymevan.Location = new System.Drawing.Point(17, 0);
            this.pictureBoxLogoSymevan.Name = "pictureBoxLogoSymevan";
            this.pictureBoxLogoSymevan.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxLogoSymevan.TabIndex = 33;
            this.pictureBoxLogoSymevan.TabStop = false;
            // 
            // chkLogoSymevan
            // 
            this.chkLogoSymevan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkLogoSymevan.AutoSize = true;
            this.chkLogoSymevan.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkLogoSymevan.Location = new System.Drawing.Point(1, 2);
            this.chkLogoSymevan.Name = "chkLogoSymevan";
            this.chkLogoSymevan.Size = new System.Drawing.Size(15, 14);
            this.chkLogoSymevan.TabIndex = 32;
            this.chkLogoSymevan.UseVisualStyleBackColor = true;
            // 
            // UСLogoSymevanCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxLogoSymevan);
            this.Controls.Add(this.chkLogoSymevan);
            this.Name = "UСLogoSymevanCheckBox";
            this.Size = new System.Drawing.Size(34, 16);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoSymevan)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxLogoSymevan;
        public ralraRex.ARMCommon.Controls.ARMCheckBox chkLogoSymevan;
    }
}
