namespace ralraRex.Production.Client
{
	partial class ProductionFilterComponent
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
			this.components = new System.ComponentModel.Container();
			this.ucPeriod = new ralraRex.MetaData.Controls.UCSmartPeriod();
			this.label1 = new System.Windows.Forms.Label();
			this.cbFilter = new ralraRex.CommonEx.Controls.EnumComboBox();
			this.tbFilterValue = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// ucPeriod
			// 
			this.ucPeriod.AutoSize = true;
			this.ucPeriod.Location = new System.Drawing.Point(58, 3);
			this.ucPeriod.Name = "ucPeriod";
			this.ucPeriod.Size = new System.Drawing.Size(224, 23);
			this.ucPeriod.TabIndex = 1;
			this.ucPeriod.ValueChanged += new System.EventHandler(this.ucPeriod_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Период:";
			// 
			// cbFilter
			// 
			this.cbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFilter.Location = new System.Drawing.Point(288, 3);
			this.cbFilter.Name = "cbFilter";
			this.cbFilter.Size = new System.Drawing.Size(172, 21);
			this.cbFilter.TabIndex = 2;
			this.cbFilter.SelectedIndexChanged += new System.EventHandler(this.cbFilter_SelectedIndexChanged);
			// 
			// tbFilterValue
			// 
			this.tbFilterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbFilterValue.Location = new System.Drawing.Point(466, 3);
			this.tbFilterValue.Name = "tbFilterValue";
			this.tbFilterValue.Size = new System.Drawing.Size(186, 20);
			this.tbFilterValue.TabIndex = 3;
			this.tbFilterValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFilterValue_KeyDown);
			// 
			// ProductionFilterComponent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tbFilterValue);
			this.Controls.Add(this.cbFilter);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ucPeriod);
			this.MaximumSize = new System.Drawing.Size(0, 26);
			this.MinimumSize = new System.Drawing.Size(655, 26);
			this.Name = "ProductionFilterComponent";
			this.Size = new System.Drawing.Size(655, 26);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private MetaData.Controls.UCSmartPeriod ucPeriod;
		private System.Windows.Forms.Label label1;
		private CommonEx.Controls.EnumComboBox cbFilter;
		private System.Windows.Forms.TextBox tbFilterValue;
		 
	}
}
