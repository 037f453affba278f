using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionActReturnKsfCheck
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
			if (disposing && components != null)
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
			this.checkBoxActive = new System.Windows.Forms.CheckBox();
			this.numericDays = new System.Windows.Forms.NumericUpDown();
			this.labelDays = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericDays)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxActive
			// 
			this.checkBoxActive.AutoSize = true;
			this.checkBoxActive.Location = new System.Drawing.Point(30, 30);
			this.checkBoxActive.Name = "checkBoxActive";
			this.checkBoxActive.Size = new System.Drawing.Size(96, 21);
			this.checkBoxActive.TabIndex = 0;
			this.checkBoxActive.Text = "Включено";
			this.checkBoxActive.UseVisualStyleBackColor = true;
			this.checkBoxActive.CheckedChanged += new System.EventHandler(this.СheckBoxActiveCheckedChanged);
			// 
			// numericDays
			// 
			this.numericDays.Location = new System.Drawing.Point(30, 70);
			this.numericDays.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numericDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericDays.Name = "numericDays";
			this.numericDays.ReadOnly = true;
			this.numericDays.Size = new System.Drawing.Size(50, 22);
			this.numericDays.TabIndex = 1;
			this.numericDays.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
			// 
			// labelDays
			// 
			this.labelDays.AutoSize = true;
			this.labelDays.Location = new System.Drawing.Point(90, 73);
			this.labelDays.Name = "labelDays";
			this.labelDays.Size = new System.Drawing.Size(122, 17);
			this.labelDays.TabIndex = 2;
			this.labelDays.Text = "Количество дней";
			this.labelDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UCSysOptionActReturnKsfCheck
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelDays);
			this.Controls.Add(this.numericDays);
			this.Controls.Add(this.checkBoxActive);
			this.Name = "UCSysOptionActReturnKsfCheck";
			this.Size = new System.Drawing.Size(400, 150);
			((System.ComponentModel.ISupportInitialize)(this.numericDays)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		CheckBox checkBoxActive;
		NumericUpDown numericDays;
		Label labelDays;
	}
}
