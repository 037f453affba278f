namespace ralraRex.UpdateServer
{
    partial class QueryUpdateTaskSettingsEditor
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
            this.lblURLAddress = new System.Windows.Forms.Label();
            this.teURLAddress = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblURLAddress
            // 
            this.lblURLAddress.AutoSize = true;
            this.lblURLAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblURLAddress.Location = new System.Drawing.Point(0, 0);
            this.lblURLAddress.Name = "lblURLAddress";
            this.lblURLAddress.Size = new System.Drawing.Size(164, 13);
            this.lblURLAddress.TabIndex = 0;
            this.lblURLAddress.Text = "Адрес для поиска обновлений:";
            // 
            // teURLAddress
            // 
            this.teURLAddress.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.teURLAddress.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.teURLAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.teURLAddress.Location = new System.Drawing.Point(0, 13);
            this.teURLAddress.Name = "teURLAddress";
            this.teURLAddress.Size = new System.Drawing.Size(215, 20);
            this.teURLAddress.TabIndex = 1;
            this.teURLAddress.TextChanged += new System.EventHandler(this.teURLAddress_TextChanged);
            // 
            // QueryUpdateTaskSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.teURLAddress);
            this.Controls.Add(this.lblURLAddress);
            this.Name = "QueryUpdateTaskSettingsEditor";
            this.Size = new System.Drawing.Size(215, 36);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblURLAddress;
        private System.Windows.Forms.TextBox teURLAddress;
    }
}
