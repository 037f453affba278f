namespace ralraRex.UpdateServer.Tasks.GoodsYmlUnload
{
    partial class GoodsYmlUnloadTaskSettingsControl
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
            this.AccessPointBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.RemoteFileNameControl = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // AccessPointBox
            // 
            this.AccessPointBox.FormattingEnabled = true;
            this.AccessPointBox.Location = new System.Drawing.Point(135, 3);
            this.AccessPointBox.Name = "AccessPointBox";
            this.AccessPointBox.Size = new System.Drawing.Size(189, 21);
            this.AccessPointBox.TabIndex = 1;
            this.AccessPointBox.SelectedIndexChanged += new System.EventHandler(this.AccessPointBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Конечная точка:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Имя файла:";
            // 
            // RemoteFileNameControl
            // 
            this.RemoteFileNameControl.Location = new System.Drawing.Point(135, 31);
            this.RemoteFileNameControl.Name = "RemoteFileNameControl";
            this.RemoteFileNameControl.Size = new System.Drawing.Size(189, 20);
            this.RemoteFileNameControl.TabIndex = 4;
            this.RemoteFileNameControl.Text = "*.yml";
            // 
            // GoodsYmlUnloadTaskSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RemoteFileNameControl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.AccessPointBox);
            this.Name = "GoodsYmlUnloadTaskSettingsControl";
            this.Size = new System.Drawing.Size(465, 196);
            this.Load += new System.EventHandler(this.GoodsYmlUnloadTaskSettingsControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox AccessPointBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox RemoteFileNameControl;
    }
}
