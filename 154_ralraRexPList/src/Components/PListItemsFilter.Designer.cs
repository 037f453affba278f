namespace ralraRex.PList.Components
{
	partial class PListItemsFilter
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
			this.cmbList = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// cmbList
			// 
			this.cmbList.DisplayMember = "NAME";
			this.cmbList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbList.FormattingEnabled = true;
			this.cmbList.Location = new System.Drawing.Point(3, 3);
			this.cmbList.Name = "cmbList";
			this.cmbList.Size = new System.Drawing.Size(354, 21);
			this.cmbList.TabIndex = 2;
			this.cmbList.ValueMember = "ID_P_LIST";
			// 
			// PListItemsFilter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.cmbList);
			this.Name = "PListItemsFilter";
			this.Size = new System.Drawing.Size(430, 96);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ComboBox cmbList;
	}
}
