namespace ralraRex.Client.Core
{
    partial class UCSysOptionScaleFactor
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
        private DevExpress.XtraEditors.TrackBarControl trackBarControlScaleFactor;
        private void InitializeComponent()
        {
            this.trackBarControlScaleFactor = new DevExpress.XtraEditors.TrackBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlScaleFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlScaleFactor.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBarControlScaleFactor
            // 
            this.trackBarControlScaleFactor.EditValue = 100;
            this.trackBarControlScaleFactor.Location = new System.Drawing.Point(0, 0);
            this.trackBarControlScaleFactor.Name = "trackBarControlScaleFactor";
            this.trackBarControlScaleFactor.Properties.EditValueChangedDelay = 1000;
            this.trackBarControlScaleFactor.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this.trackBarControlScaleFactor.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarControlScaleFactor.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.trackBarControlScaleFactor.Properties.Labels.AddRange(new DevExpress.XtraEditors.Repository.TrackBarLabel[] {
            new DevExpress.XtraEditors.Repository.TrackBarLabel("100%", 100),
            new DevExpress.XtraEditors.Repository.TrackBarLabel("125%", 125),
            new DevExpress.XtraEditors.Repository.TrackBarLabel("150%", 150),
            new DevExpress.XtraEditors.Repository.TrackBarLabel("175%", 175),
            new DevExpress.XtraEditors.Repository.TrackBarLabel("200%", 200)});
            this.trackBarControlScaleFactor.Properties.Maximum = 200;
            this.trackBarControlScaleFactor.Properties.Minimum = 100;
            this.trackBarControlScaleFactor.Properties.ShowLabels = true;
            this.trackBarControlScaleFactor.Properties.TickFrequency = 25;
            this.trackBarControlScaleFactor.Size = new System.Drawing.Size(313, 72);
            this.trackBarControlScaleFactor.TabIndex = 2;
            this.trackBarControlScaleFactor.Value = 100;
            // 
            // UCSysOptionScaleFactor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trackBarControlScaleFactor);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UCSysOptionScaleFactor";
            this.Size = new System.Drawing.Size(313, 75);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlScaleFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControlScaleFactor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
