namespace ReplicationUI.Forms
{
    partial class ProgressFormWithCancel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.LabelControl labelControl;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressFormWithCancel));
            progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            labelControl = new DevExpress.XtraEditors.LabelControl();
            simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(progressBarControl1.Properties)).BeginInit();
            SuspendLayout();
            // 
            // progressPanel1
            // 
            progressPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            progressPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            progressPanel1.Appearance.Options.UseBackColor = true;
            progressPanel1.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            progressPanel1.AppearanceCaption.Options.UseFont = true;
            progressPanel1.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            progressPanel1.AppearanceDescription.Options.UseFont = true;
            progressPanel1.BarAnimationElementThickness = 2;
            progressPanel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            progressPanel1.Location = new System.Drawing.Point(6, 11);
            progressPanel1.Name = "progressPanel1";
            progressPanel1.Size = new System.Drawing.Size(32, 30);
            progressPanel1.TabIndex = 1;
            progressPanel1.Text = "progressPanel1";
            // 
            // progressBarControl1
            // 
            progressBarControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            progressBarControl1.Location = new System.Drawing.Point(0, 52);
            progressBarControl1.Name = "progressBarControl1";
            progressBarControl1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            progressBarControl1.Size = new System.Drawing.Size(538, 6);
            progressBarControl1.TabIndex = 2;
            // 
            // labelControl
            // 
            labelControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelControl.AutoEllipsis = true;
            labelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            labelControl.Location = new System.Drawing.Point(44, 12);
            labelControl.Name = "labelControl";
            labelControl.Size = new System.Drawing.Size(413, 30);
            labelControl.TabIndex = 3;
            labelControl.Text = "Выполнение задачи...";
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            simpleButtonCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            simpleButtonCancel.Location = new System.Drawing.Point(463, 16);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new System.Drawing.Size(63, 23);
            simpleButtonCancel.TabIndex = 4;
            simpleButtonCancel.Text = "Отмена";
            simpleButtonCancel.Click += SimpleButtonCancel_Click;
            // 
            // ProgressFormWithCancel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(538, 58);
            Controls.Add(simpleButtonCancel);
            Controls.Add(labelControl);
            Controls.Add(progressBarControl1);
            Controls.Add(progressPanel1);
            Cursor = System.Windows.Forms.Cursors.Arrow;
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "ProgressFormWithCancel";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Выполнение задачи...";
            TopMost = true;
            FormClosing += ProgressFormWithCancel_FormClosing;
            Load += ProgressFormWithCancel_Load;
            Shown += ProgressFormWithCancel_Shown;
            ((System.ComponentModel.ISupportInitialize)(progressBarControl1.Properties)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
