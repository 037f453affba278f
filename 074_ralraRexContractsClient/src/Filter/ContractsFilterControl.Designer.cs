namespace ralraRex.Contracts.Client.Filter
{
    partial class ContractsFilterControl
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
            this.checkBoxIsShowAdvancedMetrics = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxIsShowAdvancedMetrics
            // 
            this.checkBoxIsShowAdvancedMetrics.AutoSize = true;
            this.checkBoxIsShowAdvancedMetrics.Location = new System.Drawing.Point(4, 4);
            this.checkBoxIsShowAdvancedMetrics.Name = "checkBoxIsShowAdvancedMetrics";
            this.checkBoxIsShowAdvancedMetrics.Size = new System.Drawing.Size(267, 17);
            this.checkBoxIsShowAdvancedMetrics.TabIndex = 0;
            this.checkBoxIsShowAdvancedMetrics.Text = "Включить расчет дополнительных показателей";
            this.checkBoxIsShowAdvancedMetrics.UseVisualStyleBackColor = true;
            this.checkBoxIsShowAdvancedMetrics.CheckedChanged += new System.EventHandler(this.checkBoxIsShowAdvancedMetrics_CheckedChanged);
            // 
            // ContractsFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxIsShowAdvancedMetrics);
            this.Name = "ContractsFilterControl";
            this.Size = new System.Drawing.Size(320, 25);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxIsShowAdvancedMetrics;
    }
}
