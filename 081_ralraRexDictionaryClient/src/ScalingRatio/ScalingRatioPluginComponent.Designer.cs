namespace ralraRex.Dictionary.Client.ScalingRatio
{
	partial class ScalingRatioPluginComponent
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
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
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            this.chkShowDeleted = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkShowDeleted
            // 
            this.chkShowDeleted.AutoSize = true;
            this.chkShowDeleted.Location = new System.Drawing.Point(3, 3);
            this.chkShowDeleted.Name = "chkShowDeleted";
            this.chkShowDeleted.Size = new System.Drawing.Size(147, 17);
            this.chkShowDeleted.TabIndex = 0;
            this.chkShowDeleted.Text = "Показывать удаленные";
            this.chkShowDeleted.UseVisualStyleBackColor = true;
            this.chkShowDeleted.CheckedChanged += new System.EventHandler(this.chkShowDeleted_CheckedChanged);
            // 
            // ScalingRatioPluginComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkShowDeleted);
            this.MaximumSize = new System.Drawing.Size(0, 17);
            this.MinimumSize = new System.Drawing.Size(147, 17);
            this.Name = "ScalingRatioPluginComponent";
            this.Size = new System.Drawing.Size(147, 17);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
		#endregion
        private System.Windows.Forms.CheckBox chkShowDeleted;
	}
}
