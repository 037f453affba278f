namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionMailAccessPoint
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSysOptionMailAccessPoint));
			this.AccessPointBox = new System.Windows.Forms.ComboBox();
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.RefreshButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// AccessPointBox
			// 
			this.AccessPointBox.FormattingEnabled = true;
			this.AccessPointBox.Location = new System.Drawing.Point(3, 3);
			this.AccessPointBox.Name = "AccessPointBox";
			this.AccessPointBox.Size = new System.Drawing.Size(200, 21);
			this.AccessPointBox.TabIndex = 0;
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.AutoSize = true;
			this.DescriptionLabel.Location = new System.Drawing.Point(4, 31);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(60, 13);
			this.DescriptionLabel.TabIndex = 1;
			this.DescriptionLabel.Text = "Описание:";
			// 
			// RefreshButton
			// 
			this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
			this.RefreshButton.Location = new System.Drawing.Point(209, 2);
			this.RefreshButton.Name = "RefreshButton";
			this.RefreshButton.Size = new System.Drawing.Size(26, 24);
			this.RefreshButton.TabIndex = 2;
			this.RefreshButton.UseVisualStyleBackColor = true;
			this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
			// 
			// UCSysOptionMailAccessPoint
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.RefreshButton);
			this.Controls.Add(this.DescriptionLabel);
			this.Controls.Add(this.AccessPointBox);
			this.Name = "UCSysOptionMailAccessPoint";
			this.Size = new System.Drawing.Size(484, 53);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox AccessPointBox;
		private System.Windows.Forms.Label DescriptionLabel;
		private System.Windows.Forms.Button RefreshButton;
	}
}
