namespace ralraRex.ARMCasherNew.Controls {
    partial class UCInternetOrderIndication {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.OrderCountLablel = new System.Windows.Forms.Label();
            this.IconBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).BeginInit();
            this.SuspendLayout();
            // 
            // OrderCountLablel
            // 
            this.OrderCountLablel.AutoSize = true;
            this.OrderCountLablel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.OrderCountLablel.Location = new System.Drawing.Point(51, 11);
            this.OrderCountLablel.Name = "OrderCountLablel";
            this.OrderCountLablel.Size = new System.Drawing.Size(25, 25);
            this.OrderCountLablel.TabIndex = 0;
            this.OrderCountLablel.Text = "0";
            // 
            // IconBox
            // 
            this.IconBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IconBox.Image = global::ralraRex.ARMCasherNew.Properties.Resources.InternetOrderIcon;
            this.IconBox.Location = new System.Drawing.Point(0, 0);
            this.IconBox.Name = "IconBox";
            this.IconBox.Size = new System.Drawing.Size(103, 57);
            this.IconBox.TabIndex = 1;
            this.IconBox.TabStop = false;
            this.IconBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            // 
            // UCInternetOrderIndication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.OrderCountLablel);
            this.Controls.Add(this.IconBox);
            this.Name = "UCInternetOrderIndication";
            this.Size = new System.Drawing.Size(103, 57);
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label OrderCountLablel;
        private System.Windows.Forms.PictureBox IconBox;
    }
}
