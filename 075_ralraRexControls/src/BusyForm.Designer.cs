namespace ralraRex.Controls
{
    partial class BusyForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox busyAnimation;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblElapsed;
        private System.Windows.Forms.Label lblEstimated;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.busyAnimation = new System.Windows.Forms.PictureBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblText = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblElapsed = new System.Windows.Forms.Label();
            this.lblEstimated = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.busyAnimation)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.Controls.Add(this.busyAnimation);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(88, 80);
            this.panel1.TabIndex = 7;
            //
            // busyAnimation
            //
            this.busyAnimation.Image = global::ralraRex.Controls.Properties.Resources.BusyIndicator;
            this.busyAnimation.Location = new System.Drawing.Point(12, 12);
            this.busyAnimation.Name = "busyAnimation";
            this.busyAnimation.Size = new System.Drawing.Size(64, 64);
            this.busyAnimation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.busyAnimation.TabIndex = 0;
            this.busyAnimation.TabStop = false;
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(88, 58);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(365, 22);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 8;
            //
            // lblText
            //
            this.lblText.Location = new System.Drawing.Point(88, 9);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(365, 46);
            this.lblText.TabIndex = 10;
            this.lblText.Text = "Дождитесь завершения операции или отмените ее";
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // panel3
            //
            this.panel3.Controls.Add(this.lblElapsed);
            this.panel3.Controls.Add(this.lblEstimated);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 80);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(465, 32);
            this.panel3.TabIndex = 11;
            //
            // lblElapsed
            //
            this.lblElapsed.AutoSize = true;
            this.lblElapsed.Location = new System.Drawing.Point(243, 9);
            this.lblElapsed.Name = "lblElapsed";
            this.lblElapsed.Size = new System.Drawing.Size(53, 13);
            this.lblElapsed.TabIndex = 3;
            this.lblElapsed.Text = "Прошло: ";
            //
            // lblEstimated
            //
            this.lblEstimated.AutoSize = true;
            this.lblEstimated.Location = new System.Drawing.Point(85, 9);
            this.lblEstimated.Name = "lblEstimated";
            this.lblEstimated.Size = new System.Drawing.Size(101, 13);
            this.lblEstimated.TabIndex = 2;
            this.lblEstimated.Text = "Расчетное время: ";
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.None)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(373, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // BusyForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 112);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BusyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Выполняется длительная операция...";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.busyAnimation)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
