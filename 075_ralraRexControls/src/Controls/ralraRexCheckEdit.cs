using System.ComponentModel;

namespace ralraRex.Controls.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    
    /// <summary>
    /// Summary description for ralraRexCheckEdit.
    /// </summary>
    [ToolboxItem(false)]
    [System.Obsolete]
    public class ralraRexCheckEdit : CheckEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only this constructor hooks the handlers. The GotFocus and Leave handlers are empty, so
        /// Return-to-Tab is the only key behavior added.
        /// </summary>
        public ralraRexCheckEdit(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.GotFocus += new EventHandler(ralraRexCheckEdit_GotFocus);
            this.Leave += new EventHandler(ralraRexCheckEdit_Leave);
            this.KeyDown += new KeyEventHandler(ralraRexCheckEdit_KeyDown);
        }

        public ralraRexCheckEdit()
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


        private void ralraRexCheckEdit_GotFocus(object sender, EventArgs e)
        {
        }

        private void ralraRexCheckEdit_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Return moves focus to the next control in tab order by sending a Tab keystroke.
        /// </summary>
        private void ralraRexCheckEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                SendKeys.Send("{Tab}");
        }

        /// <summary>
        /// Disabled check editors show black text on the system Control color.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            this.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.Properties.AppearanceDisabled.BackColor = Color.FromKnownColor(KnownColor.Control);
            this.Properties.AppearanceDisabled.Options.UseForeColor = true;
        }
    }
}
