using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Controls
{
    partial class UCLogoMyHealthCheckBox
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
            this.pictureBoxLogoMyHealth = new System.Windows.Forms.PictureBox();
            this.chkLogoMyHealth = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoMyHealth)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogoMyHealth
            // 
            this.pictureBoxLogoMyHealth.BackgroundImage = ralraRex.ARMCasherNew.Properties.Resources.LogoMyHealth16;
            this.pictureBoxLogoMyHealth.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxLogoMyHealth.Location = new System.Drawing.Point(17, 0);
            this.pictureBoxLogoMyHealth.Name = "pictureBoxLogoMyHealth";
            this.pictureBoxLogoMyHealth.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxLogoMyHealth.TabIndex = 35;
            this.pictureBoxLogoMyHealth.TabStop = false;
            // 
            // chkLogoMyHealth
            // 
            this.chkLogoMyHealth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkLogoMyHealth.AutoSize = true;
            this.chkLogoMyHealth.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.chkLogoMyHealth.Location = new System.Drawing.Point(1, 2);
            this.chkLogoMyHealth.Name = "chkLogoMyHealth";
            this.chkLogoMyHealth.Size = new System.Drawing.Size(15, 14);
            this.chkLogoMyHealth.TabIndex = 34;
            this.chkLogoMyHealth.UseVisualStyleBackColor = true;
            // 
            // UCLogoMyHealthCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxLogoMyHealth);
            this.Controls.Add(this.chkLogoMyHealth);
            this.Name = "UCLogoMyHealthCheckBox";
            this.Size = new System.Drawing.Size(34, 16);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoMyHealth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxLogoMyHealth;
        public ralraRex.ARMCommon.Controls.ARMCheckBox chkLogoMyHealth;
    }
}
