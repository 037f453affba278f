using System.Windows.Forms;

namespace ralraRex.Controls.UserInterface
{
	/// <summary>
	/// Empty designer surface of 596 by 134 pixels. It adds no child controls or behaviour of its
	/// own.
	/// </summary>
	public class ucAddress : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		public ucAddress()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			this.SuspendLayout();
			// 
			// ucAddress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ucAddress";
			this.Size = new System.Drawing.Size(596, 134);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
