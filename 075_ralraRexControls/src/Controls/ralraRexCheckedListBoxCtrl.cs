/*
 * An obsolete DevExpress checked list box that adds no behaviour of its own; it only creates a
 * components container and disposes of it, while either constructor leaves all list behaviour to
 * the base control.
 */
namespace ralraRex.Controls.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Summary description for ralraRexCheckedListBox.
    /// </summary>
    public class ralraRexCheckedListBoxCtrl : CheckedListBoxControl    
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Registers the control with the given container, so disposing of that container also
        /// disposes of this control.
        /// </summary>
        public ralraRexCheckedListBoxCtrl(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }


        public ralraRexCheckedListBoxCtrl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

		#region override
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
