using System.Windows.Forms;
using System.ComponentModel;

namespace ralraRex.Controls
{
	/// <summary>
	/// Summary description for PluginBase.
	/// </summary>
	public class PluginBase : ralraRex.Controls.Windows.WindowBase
	{
		private bool selectMode;

		public bool SelectMode
		{
			get{ return selectMode;}
			set{ selectMode = value;}
		}

		public PluginBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// PluginBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 301);
			this.Name = "PluginBase";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(PluginBase_KeyDown);
		}
		#endregion

		private void PluginBase_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Keys key = e.KeyCode;
		}

		public void ShowForSelect()
		{
			this.SelectMode = true;
			// A form that still has an MDI parent cannot be shown modally. ShowDialog blocks until
			// the form closes, and SelectMode stays true afterwards.
			this.MdiParent = null;
			this.ShowDialog();
		}


	}
}
