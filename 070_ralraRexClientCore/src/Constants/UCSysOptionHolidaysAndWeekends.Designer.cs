namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionHolidaysAndWeekends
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
			this.holidaysBox = new System.Windows.Forms.GroupBox();
			this.holidaysView = new System.Windows.Forms.DataGridView();
			this.holidayRemoveButton = new System.Windows.Forms.Button();
			this.holidayAddButton = new System.Windows.Forms.Button();
			this.weekendsBox = new System.Windows.Forms.GroupBox();
			this.weekendsView = new System.Windows.Forms.DataGridView();
			this.weekendRemoveButton = new System.Windows.Forms.Button();
			this.weekendAddButton = new System.Windows.Forms.Button();
			this.holidaysBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.holidaysView)).BeginInit();
			this.weekendsBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.weekendsView)).BeginInit();
			this.SuspendLayout();
			// 
			// holidaysBox
			// 
			this.holidaysBox.Controls.Add(this.holidaysView);
			this.holidaysBox.Controls.Add(this.holidayRemoveButton);
			this.holidaysBox.Controls.Add(this.holidayAddButton);
			this.holidaysBox.Location = new System.Drawing.Point(4, 18);
			this.holidaysBox.Name = "holidaysBox";
			this.holidaysBox.Size = new System.Drawing.Size(189, 249);
			this.holidaysBox.TabIndex = 0;
			this.holidaysBox.TabStop = false;
			this.holidaysBox.Text = "Праздничные дни";
			// 
			// holidaysView
			// 
			this.holidaysView.AllowUserToAddRows = false;
			this.holidaysView.AllowUserToDeleteRows = false;
			this.holidaysView.AllowUserToOrderColumns = true;
			this.holidaysView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.holidaysView.Location = new System.Drawing.Point(6, 19);
			this.holidaysView.Name = "holidaysView";
			this.holidaysView.Size = new System.Drawing.Size(138, 223);
			this.holidaysView.TabIndex = 2;
			// 
			// holidayRemoveButton
			// 
			this.holidayRemoveButton.Image = global::ralraRex.Client.Core.Properties.Resources.delete;
			this.holidayRemoveButton.Location = new System.Drawing.Point(150, 55);
			this.holidayRemoveButton.Name = "holidayRemoveButton";
			this.holidayRemoveButton.Size = new System.Drawing.Size(33, 29);
			this.holidayRemoveButton.TabIndex = 1;
			this.holidayRemoveButton.UseVisualStyleBackColor = true;
			this.holidayRemoveButton.Click += new System.EventHandler(this.holidayRemoveButton_Click);
			// 
			// holidayAddButton
			// 
			this.holidayAddButton.FlatAppearance.BorderSize = 0;
			this.holidayAddButton.Image = global::ralraRex.Client.Core.Properties.Resources.add;
			this.holidayAddButton.Location = new System.Drawing.Point(150, 20);
			this.holidayAddButton.Name = "holidayAddButton";
			this.holidayAddButton.Size = new System.Drawing.Size(33, 29);
			this.holidayAddButton.TabIndex = 1;
			this.holidayAddButton.UseVisualStyleBackColor = true;
			this.holidayAddButton.Click += new System.EventHandler(this.holidayAddButton_Click);
			// 
			// weekendsBox
			// 
			this.weekendsBox.Controls.Add(this.weekendsView);
			this.weekendsBox.Controls.Add(this.weekendRemoveButton);
			this.weekendsBox.Controls.Add(this.weekendAddButton);
			this.weekendsBox.Location = new System.Drawing.Point(198, 18);
			this.weekendsBox.Name = "weekendsBox";
			this.weekendsBox.Size = new System.Drawing.Size(191, 249);
			this.weekendsBox.TabIndex = 0;
			this.weekendsBox.TabStop = false;
			this.weekendsBox.Text = "Рабочие выходные";
			// 
			// weekendsView
			// 
			this.weekendsView.AllowUserToAddRows = false;
			this.weekendsView.AllowUserToDeleteRows = false;
			this.weekendsView.AllowUserToOrderColumns = true;
			this.weekendsView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.weekendsView.Location = new System.Drawing.Point(6, 19);
			this.weekendsView.Name = "weekendsView";
			this.weekendsView.Size = new System.Drawing.Size(140, 223);
			this.weekendsView.TabIndex = 2;
			// 
			// weekendRemoveButton
			// 
			this.weekendRemoveButton.Image = global::ralraRex.Client.Core.Properties.Resources.delete;
			this.weekendRemoveButton.Location = new System.Drawing.Point(152, 55);
			this.weekendRemoveButton.Name = "weekendRemoveButton";
			this.weekendRemoveButton.Size = new System.Drawing.Size(33, 29);
			this.weekendRemoveButton.TabIndex = 1;
			this.weekendRemoveButton.UseVisualStyleBackColor = true;
			this.weekendRemoveButton.Click += new System.EventHandler(this.weekendRemoveButton_Click);
			// 
			// weekendAddButton
			// 
			this.weekendAddButton.FlatAppearance.BorderSize = 0;
			this.weekendAddButton.Image = global::ralraRex.Client.Core.Properties.Resources.add;
			this.weekendAddButton.Location = new System.Drawing.Point(152, 20);
			this.weekendAddButton.Name = "weekendAddButton";
			this.weekendAddButton.Size = new System.Drawing.Size(33, 29);
			this.weekendAddButton.TabIndex = 1;
			this.weekendAddButton.UseVisualStyleBackColor = true;
			this.weekendAddButton.Click += new System.EventHandler(this.weekendAddButton_Click);
			// 
			// UCSysOptionHolidaysAndWeekends
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.weekendsBox);
			this.Controls.Add(this.holidaysBox);
			this.Name = "UCSysOptionHolidaysAndWeekends";
			this.Size = new System.Drawing.Size(402, 293);
			this.Load += new System.EventHandler(this.UCSysOptionHolidaysAndWeekends_Load);
			this.holidaysBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.holidaysView)).EndInit();
			this.weekendsBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.weekendsView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox holidaysBox;
		private System.Windows.Forms.GroupBox weekendsBox;
		private System.Windows.Forms.Button holidayRemoveButton;
		private System.Windows.Forms.Button holidayAddButton;
		private System.Windows.Forms.Button weekendRemoveButton;
		private System.Windows.Forms.Button weekendAddButton;
		private System.Windows.Forms.DataGridView holidaysView;
		private System.Windows.Forms.DataGridView weekendsView;
	}
}
