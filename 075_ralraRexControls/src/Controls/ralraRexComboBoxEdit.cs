/*
 * An obsolete DevExpress combo box with entry-field behaviour: a yellow background while focused,
 * white or the disabled back color after leaving, and Return turned into a Tab keystroke. When it
 * loads, a read-only editor is made disabled and its disabled text is drawn black. The focus and
 * key handlers are attached only by the container constructor.
 */
using System.ComponentModel;

namespace ralraRex.Controls.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Summary description for ralraRexComboBoxEdit.
    /// </summary>
    /// 
    [ToolboxItem(false)]
    [System.Obsolete]
    public class ralraRexComboBoxEdit : ComboBoxEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ralraRexComboBoxEdit(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
           
            // Handlers are wired only in this constructor; the parameterless one leaves the
            // control without the colour and Return-key behaviour.
            this.GotFocus += new EventHandler(ralraRexComboBoxEdit_GotFocus);
            this.Leave += new EventHandler(ralraRexComboBoxEdit_Leave);
            this.Enter += new EventHandler(ralraRexComboBoxEdit_Enter);
            this.KeyDown += new KeyEventHandler(ralraRexComboBoxEdit_KeyDown);
        }

        public ralraRexComboBoxEdit()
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

        // methods
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void OnLoaded()
        {
            base.OnLoaded ();
            // ReadOnly is mapped onto Enabled once, at load; changing ReadOnly later does not
            // re-enable or disable the control.
            this.Enabled = !this.Properties.ReadOnly;
            this.Properties.AppearanceDisabled.ForeColor = Color.Black;
            // Without UseForeColor the black ForeColor set above is not applied to disabled text.
            this.Properties.AppearanceDisabled.Options.UseForeColor = true;
        }

        private void ralraRexComboBoxEdit_GotFocus(object sender, System.EventArgs e)
        {
            // nothing
        }


        private void ralraRexComboBoxEdit_Leave(object sender, System.EventArgs e)
        {
            // The disabled branch uses the disabled appearance's back color rather than white so a
            // disabled editor keeps its disabled look after focus leaves.
            if (this.Enabled == true)
                this.BackColor = Color.White;
            else
                this.BackColor =  this.Properties.AppearanceDisabled.BackColor;
        }

        private void ralraRexComboBoxEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                SendKeys.Send("{Tab}");
        }

        private void ralraRexComboBoxEdit_Enter(object sender, System.EventArgs e)
        {
            this.BackColor = Color.Yellow;
        }
    }
}
