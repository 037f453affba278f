using System.Windows.Forms;
using System.ComponentModel;

namespace ralraRex.Controls.NewControls
{
	public class ralraRexLabel : Label
	{
		private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// Adds itself to the container for designer composition; only this constructor sets
	    /// FlatStyle to System.
	    /// </summary>
	    public ralraRexLabel(IContainer container)
	    {
		    ///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			
	        InitializeComponent();
            FlatStyle = FlatStyle.System;
	    }

		public ralraRexLabel()
			{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
			}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
			{
				this.components = new System.ComponentModel.Container();
			}
		#endregion
	}
}
