namespace ralraRex.Request.Calculation.Client.Controls
{
	partial class DateIntervalControl
	{
		private System.ComponentModel.IContainer components = null;

		private ralraRex.MetaData.Client.UCPeriod ucPeriod3;
		private ralraRex.MetaData.Client.UCPeriod ucPeriod2;
		private ralraRex.MetaData.Client.UCPeriod ucPeriod1;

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
            this.components = new System.ComponentModel.Container();
            this.ucPeriod3 = new ralraRex.MetaData.Client.UCPeriod();
            this.ucPeriod2 = new ralraRex.MetaData.Client.UCPeriod();
            this.ucPeriod1 = new ralraRex.MetaData.Client.UCPeriod();
            this.SuspendLayout();
            // 
            // ucPeriod3
            // 
            this.ucPeriod3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPeriod3.Location = new System.Drawing.Point(3, 50);
            this.ucPeriod3.Name = "ucPeriod3";
            this.ucPeriod3.Size = new System.Drawing.Size(221, 21);
            this.ucPeriod3.TabIndex = 23;
            // 
            // ucPeriod2
            // 
            this.ucPeriod2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPeriod2.Location = new System.Drawing.Point(3, 27);
            this.ucPeriod2.Name = "ucPeriod2";
            this.ucPeriod2.Size = new System.Drawing.Size(221, 21);
            this.ucPeriod2.TabIndex = 22;
            // 
            // ucPeriod1
            // 
            this.ucPeriod1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPeriod1.Location = new System.Drawing.Point(3, 3);
            this.ucPeriod1.Name = "ucPeriod1";
            this.ucPeriod1.Size = new System.Drawing.Size(223, 21);
            this.ucPeriod1.TabIndex = 21;
            // 
            // DateIntervalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucPeriod1);
            this.Controls.Add(this.ucPeriod3);
            this.Controls.Add(this.ucPeriod2);
            this.MaximumSize = new System.Drawing.Size(235, 75);
            this.MinimumSize = new System.Drawing.Size(235, 75);
            this.Name = "DateIntervalControl";
            this.Size = new System.Drawing.Size(235, 75);
            this.ResumeLayout(false);

		}

		#endregion

	}
}
