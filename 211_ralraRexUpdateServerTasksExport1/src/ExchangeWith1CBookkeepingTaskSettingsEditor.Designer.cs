namespace ralraRex.UpdateServer.Tasks.Export1СBookkeeping
{
    partial class ExchangeWith1CBookkeepingTaskSettingsEditor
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
            this.label1 = new System.Windows.Forms.Label();
            this.AccesspointListBox = new System.Windows.Forms.ListBox();
            this.AccessPointInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Конечные точки:";
            // 
            // AccesspointListBox
            // 
            this.AccesspointListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AccesspointListBox.FormattingEnabled = true;
            this.AccesspointListBox.Location = new System.Drawing.Point(3, 16);
            this.AccesspointListBox.Name = "AccesspointListBox";
            this.AccesspointListBox.Size = new System.Drawing.Size(543, 186);
            this.AccesspointListBox.TabIndex = 5;
            this.AccesspointListBox.SelectedIndexChanged += new System.EventHandler(this.AccesspointListBox_SelectedIndexChanged);
            // 
            // AccessPointInfo
            // 
            this.AccessPointInfo.AutoSize = true;
            this.AccessPointInfo.Location = new System.Drawing.Point(4, 209);
            this.AccessPointInfo.Name = "AccessPointInfo";
            this.AccessPointInfo.Size = new System.Drawing.Size(0, 13);
            this.AccessPointInfo.TabIndex = 6;
            // 
            // ExchangeWith1CBookkeepingTaskSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AccessPointInfo);
            this.Controls.Add(this.AccesspointListBox);
            this.Controls.Add(this.label1);
            this.Name = "ExchangeWith1CBookkeepingTaskSettingsEditor";
            this.Size = new System.Drawing.Size(549, 258);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox AccesspointListBox;
        private System.Windows.Forms.Label AccessPointInfo;
    }
}
