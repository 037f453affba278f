namespace ralraRex.ARMCasherNew.Controls
{
    partial class UCPromotion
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
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panelHeaderAdditions = new System.Windows.Forms.Panel();
            this.lcTitleAdditions = new DevExpress.XtraEditors.LabelControl();
            this.panelKeyPhraseAdditions = new System.Windows.Forms.Panel();
            this.labelKeyPhraseAddition = new DevExpress.XtraEditors.LabelControl();
            this.flowLayoutPanelAddition = new System.Windows.Forms.FlowLayoutPanel();
            this.panelHeaderSubstitutes = new System.Windows.Forms.Panel();
            this.lcTitleSubstitutes = new DevExpress.XtraEditors.LabelControl();
            this.panelKeyPhraseSubstitutes = new System.Windows.Forms.Panel();
            this.labelKeyPhraseSubstitute = new DevExpress.XtraEditors.LabelControl();
            this.flowLayoutPanelSubstitute = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel.SuspendLayout();
            this.panelHeaderAdditions.SuspendLayout();
            this.panelKeyPhraseAdditions.SuspendLayout();
            this.panelHeaderSubstitutes.SuspendLayout();
            this.panelKeyPhraseSubstitutes.SuspendLayout();
            this.SuspendLayout();
            //
            // flowLayoutPanel
            //
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel.Controls.Add(this.panelHeaderAdditions);
            this.flowLayoutPanel.Controls.Add(this.panelKeyPhraseAdditions);
            this.flowLayoutPanel.Controls.Add(this.flowLayoutPanelAddition);
            this.flowLayoutPanel.Controls.Add(this.panelHeaderSubstitutes);
            this.flowLayoutPanel.Controls.Add(this.panelKeyPhraseSubstitutes);
            this.flowLayoutPanel.Controls.Add(this.flowLayoutPanelSubstitute);
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(357, 560);
            this.flowLayoutPanel.TabIndex = 5;
            //
            // panelHeaderAdditions
            //
            this.panelHeaderAdditions.Controls.Add(this.lcTitleAdditions);
            this.panelHeaderAdditions.Location = new System.Drawing.Point(0, 0);
            this.panelHeaderAdditions.Margin = new System.Windows.Forms.Padding(0);
            this.panelHeaderAdditions.Name = "panelHeaderAdditions";
            this.panelHeaderAdditions.Size = new System.Drawing.Size(357, 25);
            this.panelHeaderAdditions.TabIndex = 2;
            //
            // lcTitleAdditions
            //
            this.lcTitleAdditions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.lcTitleAdditions.Appearance.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lcTitleAdditions.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lcTitleAdditions.Appearance.Options.UseFont = true;
            this.lcTitleAdditions.Appearance.Options.UseForeColor = true;
            this.lcTitleAdditions.Appearance.Options.UseTextOptions = true;
            this.lcTitleAdditions.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lcTitleAdditions.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lcTitleAdditions.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lcTitleAdditions.CausesValidation = false;
            this.lcTitleAdditions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lcTitleAdditions.Location = new System.Drawing.Point(0, 0);
            this.lcTitleAdditions.Margin = new System.Windows.Forms.Padding(0);
            this.lcTitleAdditions.Name = "lcTitleAdditions";
            this.lcTitleAdditions.Size = new System.Drawing.Size(357, 25);
            this.lcTitleAdditions.TabIndex = 0;
            this.lcTitleAdditions.Text = "дополнительные товары";
            //
            // panelKeyPhraseAdditions
            //
            this.panelKeyPhraseAdditions.Controls.Add(this.labelKeyPhraseAddition);
            this.panelKeyPhraseAdditions.Location = new System.Drawing.Point(0, 25);
            this.panelKeyPhraseAdditions.Margin = new System.Windows.Forms.Padding(0);
            this.panelKeyPhraseAdditions.Name = "panelKeyPhraseAdditions";
            this.panelKeyPhraseAdditions.Size = new System.Drawing.Size(357, 65);
            this.panelKeyPhraseAdditions.TabIndex = 3;
            //
            // labelKeyPhraseAddition
            //
            this.labelKeyPhraseAddition.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.labelKeyPhraseAddition.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.labelKeyPhraseAddition.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.labelKeyPhraseAddition.Appearance.Options.UseFont = true;
            this.labelKeyPhraseAddition.Appearance.Options.UseForeColor = true;
            this.labelKeyPhraseAddition.Appearance.Options.UseTextOptions = true;
            this.labelKeyPhraseAddition.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelKeyPhraseAddition.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelKeyPhraseAddition.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelKeyPhraseAddition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelKeyPhraseAddition.Location = new System.Drawing.Point(0, 0);
            this.labelKeyPhraseAddition.Margin = new System.Windows.Forms.Padding(0);
            this.labelKeyPhraseAddition.Name = "labelKeyPhraseAddition";
            this.labelKeyPhraseAddition.Size = new System.Drawing.Size(357, 65);
            this.labelKeyPhraseAddition.TabIndex = 1;
            this.labelKeyPhraseAddition.Text = "ЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩ\r\nЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩ\r\nЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩ\r\nЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩ";
            //
            // flowLayoutPanelAddition
            //
            this.flowLayoutPanelAddition.Location = new System.Drawing.Point(0, 90);
            this.flowLayoutPanelAddition.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelAddition.Name = "flowLayoutPanelAddition";
            this.flowLayoutPanelAddition.Size = new System.Drawing.Size(357, 250);
            this.flowLayoutPanelAddition.TabIndex = 5;
            //
            // panelHeaderSubstitutes
            //
            this.panelHeaderSubstitutes.Controls.Add(this.lcTitleSubstitutes);
            this.panelHeaderSubstitutes.Location = new System.Drawing.Point(0, 340);
            this.panelHeaderSubstitutes.Margin = new System.Windows.Forms.Padding(0);
            this.panelHeaderSubstitutes.Name = "panelHeaderSubstitutes";
            this.panelHeaderSubstitutes.Size = new System.Drawing.Size(357, 25);
            this.panelHeaderSubstitutes.TabIndex = 6;
            //
            // lcTitleSubstitutes
            //
            this.lcTitleSubstitutes.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.lcTitleSubstitutes.Appearance.Font = new System.Drawing.Font("Tahoma", 14F);
            this.lcTitleSubstitutes.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lcTitleSubstitutes.Appearance.Options.UseFont = true;
            this.lcTitleSubstitutes.Appearance.Options.UseForeColor = true;
            this.lcTitleSubstitutes.Appearance.Options.UseTextOptions = true;
            this.lcTitleSubstitutes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lcTitleSubstitutes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lcTitleSubstitutes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lcTitleSubstitutes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lcTitleSubstitutes.Location = new System.Drawing.Point(0, 0);
            this.lcTitleSubstitutes.Margin = new System.Windows.Forms.Padding(0);
            this.lcTitleSubstitutes.Name = "lcTitleSubstitutes";
            this.lcTitleSubstitutes.Size = new System.Drawing.Size(357, 25);
            this.lcTitleSubstitutes.TabIndex = 1;
            this.lcTitleSubstitutes.Text = "товары замены";
            //
            // panelKeyPhraseSubstitutes
            //
            this.panelKeyPhraseSubstitutes.Controls.Add(this.labelKeyPhraseSubstitute);
            this.panelKeyPhraseSubstitutes.Location = new System.Drawing.Point(0, 365);
            this.panelKeyPhraseSubstitutes.Margin = new System.Windows.Forms.Padding(0);
            this.panelKeyPhraseSubstitutes.Name = "panelKeyPhraseSubstitutes";
            this.panelKeyPhraseSubstitutes.Size = new System.Drawing.Size(357, 65);
            this.panelKeyPhraseSubstitutes.TabIndex = 7;
            //
            // labelKeyPhraseSubstitute
            //
            this.labelKeyPhraseSubstitute.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.labelKeyPhraseSubstitute.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.labelKeyPhraseSubstitute.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(77)))), ((int)(((byte)(117)))));
            this.labelKeyPhraseSubstitute.Appearance.Options.UseFont = true;
            this.labelKeyPhraseSubstitute.Appearance.Options.UseForeColor = true;
            this.labelKeyPhraseSubstitute.Appearance.Options.UseTextOptions = true;
            this.labelKeyPhraseSubstitute.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelKeyPhraseSubstitute.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelKeyPhraseSubstitute.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelKeyPhraseSubstitute.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelKeyPhraseSubstitute.Location = new System.Drawing.Point(0, 0);
            this.labelKeyPhraseSubstitute.Margin = new System.Windows.Forms.Padding(0);
            this.labelKeyPhraseSubstitute.Name = "labelKeyPhraseSubstitute";
            this.labelKeyPhraseSubstitute.Size = new System.Drawing.Size(357, 65);
            this.labelKeyPhraseSubstitute.TabIndex = 0;
            this.labelKeyPhraseSubstitute.Text = "ЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩ\r\nЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩ\r\nЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩ\r\nЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩЩ";
            //
            // flowLayoutPanelSubstitute
            //
            this.flowLayoutPanelSubstitute.Location = new System.Drawing.Point(0, 430);
            this.flowLayoutPanelSubstitute.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelSubstitute.Name = "flowLayoutPanelSubstitute";
            this.flowLayoutPanelSubstitute.Size = new System.Drawing.Size(357, 130);
            this.flowLayoutPanelSubstitute.TabIndex = 8;
            //
            // UCPromotion
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.flowLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCPromotion";
            this.Size = new System.Drawing.Size(357, 560);
            this.flowLayoutPanel.ResumeLayout(false);
            this.panelHeaderAdditions.ResumeLayout(false);
            this.panelKeyPhraseAdditions.ResumeLayout(false);
            this.panelHeaderSubstitutes.ResumeLayout(false);
            this.panelKeyPhraseSubstitutes.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Panel panelHeaderAdditions;
        private DevExpress.XtraEditors.LabelControl lcTitleAdditions;
        private System.Windows.Forms.Panel panelKeyPhraseAdditions;
        private DevExpress.XtraEditors.LabelControl labelKeyPhraseAddition;
        public System.Windows.Forms.FlowLayoutPanel flowLayoutPanelAddition;
        private System.Windows.Forms.Panel panelHeaderSubstitutes;
        private DevExpress.XtraEditors.LabelControl lcTitleSubstitutes;
        private System.Windows.Forms.Panel panelKeyPhraseSubstitutes;
        private DevExpress.XtraEditors.LabelControl labelKeyPhraseSubstitute;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelSubstitute;
    }
}
