using ralraRex.Client.Core.Controls;
using System;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionMarginalityRangesColors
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
			this.labelMarginalitySummary = new System.Windows.Forms.Label();
			this.buttonAddRange = new System.Windows.Forms.Button();
			this.flowLayoutPanelRanges = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			// 
			// labelMarginalitySummary
			// 
			this.labelMarginalitySummary.AutoSize = true;
			this.labelMarginalitySummary.Location = new System.Drawing.Point(29, 62);
			this.labelMarginalitySummary.Name = "labelMarginalitySummary";
			this.labelMarginalitySummary.Size = new System.Drawing.Size(0, 13);
			this.labelMarginalitySummary.TabIndex = 0;
			// 
			// buttonAddRange
			// 
			this.buttonAddRange.Location = new System.Drawing.Point(570, 0);
			this.buttonAddRange.Name = "buttonAddRange";
			this.buttonAddRange.Size = new System.Drawing.Size(122, 27);
			this.buttonAddRange.TabIndex = 1;
			this.buttonAddRange.Text = "Добавить диапазон";
			this.buttonAddRange.UseVisualStyleBackColor = true;
			this.buttonAddRange.Click += new System.EventHandler(this.buttonAddRange_Click);
			// 
			// flowLayoutPanelRanges
			// 
			this.flowLayoutPanelRanges.Location = new System.Drawing.Point(0, 33);
			this.flowLayoutPanelRanges.Name = "flowLayoutPanelRanges";
			this.flowLayoutPanelRanges.Size = new System.Drawing.Size(692, 301);
			this.flowLayoutPanelRanges.TabIndex = 2;
			// 
			// UCSysOptionMarginalityRangesColors
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.flowLayoutPanelRanges);
			this.Controls.Add(this.buttonAddRange);
			this.Controls.Add(this.labelMarginalitySummary);
			this.Name = "UCSysOptionMarginalityRangesColors";
			this.Size = new System.Drawing.Size(692, 337);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelMarginalitySummary;
		private System.Windows.Forms.Button buttonAddRange;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelRanges;
	}
}
