namespace ralraRex.Client.Core.OptionsEx
{
    partial class UCSysOptionSetKizReadyState
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbSelectStage = new System.Windows.Forms.ComboBox();
            this.checkBoxConsideDateEnterCirculation = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cbSelectStage
            // 
            this.cbSelectStage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSelectStage.FormattingEnabled = true;
            this.cbSelectStage.Location = new System.Drawing.Point(21, 21);
            this.cbSelectStage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbSelectStage.Name = "cbSelectStage";
            this.cbSelectStage.Size = new System.Drawing.Size(696, 24);
            this.cbSelectStage.TabIndex = 0;
            // 
            // checkBoxConsideDateEnterCirculation
            // 
            this.checkBoxConsideDateEnterCirculation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxConsideDateEnterCirculation.Location = new System.Drawing.Point(21, 63);
            this.checkBoxConsideDateEnterCirculation.Name = "checkBoxConsideDateEnterCirculation";
            this.checkBoxConsideDateEnterCirculation.Size = new System.Drawing.Size(696, 21);
            this.checkBoxConsideDateEnterCirculation.TabIndex = 1;
            this.checkBoxConsideDateEnterCirculation.Text = "Учитывать дату ввода в гражданский оборот";
            this.checkBoxConsideDateEnterCirculation.UseVisualStyleBackColor = true;
            // 
            // UCSysOptionSetKizReadyState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxConsideDateEnterCirculation);
            this.Controls.Add(this.cbSelectStage);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "UCSysOptionSetKizReadyState";
            this.Size = new System.Drawing.Size(741, 185);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox cbSelectStage;
        private System.Windows.Forms.CheckBox checkBoxConsideDateEnterCirculation;
    }
}
