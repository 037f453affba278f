using System.ComponentModel;

namespace ralraRex.Controls.Controls
{
    /// <summary>
    /// Summary description for ralraRexButton.
    /// </summary>
    [ToolboxItem(false)]
    [System.Obsolete]
    public class ralraRexButton : DevExpress.XtraEditors.SimpleButton
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Adding itself to the container makes the container dispose this button. A null container
        /// throws before InitializeComponent runs.
        /// </summary>
        public ralraRexButton(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public ralraRexButton()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components exists only after InitializeComponent, so the null check covers a partly
			// built instance.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
	}
}
