using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ralraRex.Common;
using ralraRex.Controls;

namespace ralraRex.Controls.Windows
{
	/// <summary>
	/// Документ-окно
	/// </summary>
	public class DocumentBase : WindowBase
	{
    private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Opens maximised with the caption "Документ". Derived windows supply all content.
		/// </summary>
		public DocumentBase()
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
			// DocumentBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(504, 301);
			this.Name = "DocumentBase";
			this.Text = "Документ";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
