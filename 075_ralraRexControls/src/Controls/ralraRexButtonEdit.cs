/*
 * An obsolete DevExpress button editor with entry-field behaviour: yellow background while it has
 * focus, white (or the disabled back color) after it loses it, Return moves focus on with a Tab
 * keystroke, and Space raises AttachButtonClick. The first mouse press after entering selects all
 * text, and later presses leave the selection to the base editor. Only the container constructor
 * wires the key and focus handlers; both constructors get the mouse handler through
 * InitializeComponent. LastSearchString and SetFromTemplate are plain stored values for callers.
 */
using System;

namespace ralraRex.Controls.Controls
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;

    
    /// <summary>
    /// Summary description for ralraRexButtonEdit.
    /// </summary>
    [ToolboxItem(false)]
    [System.Obsolete]
    public class ralraRexButtonEdit : ButtonEdit
    {
        // control
        private System.ComponentModel.Container components = null;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit fProperties;
       
        // attr
        private string lastSearchString = string.Empty;
        private bool setFromTemplate;
        /// <summary>
        /// Counts mouse presses since the control last lost focus; only the press seen while it is
        /// 0 selects all text, and Leave resets it.
        /// </summary>
        private int oddClick;
        
        /// <summary>
        /// Raised by the Space key with null event arguments, so handlers must not read the pressed
        /// button from the arguments.
        /// </summary>
        public event ButtonPressedEventHandler AttachButtonClick;
        
        public ralraRexButtonEdit(IContainer container)
        {
            container.Add(this);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // These handlers are attached only here, so a control made with the parameterless
            // constructor has no Space, Return, colour or select-all-on-focus behaviour.
            this.KeyDown += new KeyEventHandler(ralraRexButtonEdit_KeyDown);

            this.GotFocus += new EventHandler(ralraRexButtonEdit_GotFocus);
            this.Leave += new EventHandler(ralraRexButtonEdit_Leave);
            this.Enter += new EventHandler(ralraRexButtonEdit_Enter);
        }

        public ralraRexButtonEdit()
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
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fProperties = new RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Properties)).BeginInit();
            this.fProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.fProperties.Name = "fProperties";
            this.Properties.Name = "fProperties";
            this.Size = new System.Drawing.Size(100, 22);

            this.MouseDown += new System.Windows.Forms.MouseEventHandler(ralraRexButtonEdit_MouseDown);

            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Properties)).EndInit();
        }
        #endregion

        #region event handler
        private void ralraRexButtonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Space raises AttachButtonClick only when someone has subscribed; Return is turned
            // into a Tab keystroke so focus moves to the next control.
            if (e.KeyCode == Keys.Space && AttachButtonClick != null)
                AttachButtonClick(sender, null);
            if (e.KeyCode == Keys.Return)
                SendKeys.Send("{Tab}");
        }

        private void ralraRexButtonEdit_GotFocus(object sender, System.EventArgs e)
        {            
            this.SelectAll();
        }

        private void ralraRexButtonEdit_Leave(object sender, System.EventArgs e)
        {
            // The disabled branch reuses the disabled back color that OnLoaded sets, so the look
            // stays the same whether or not the editor was focused before being disabled.
            if (this.Enabled == true)                
                this.BackColor = Color.White;            
            else
                this.BackColor = Properties.AppearanceDisabled.BackColor;                        
            
            oddClick = 0;
        }

        private void ralraRexButtonEdit_Enter(object sender, System.EventArgs e)
        {
            this.BackColor = Color.Yellow;
            // Clears any selection on entry, leaving the caret at the start of the text.
            this.SelectionStart = 0;
            this.SelectionLength = 0;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded ();
            // Disabled text is drawn black; UseForeColor must be set or the ForeColor set here is
            // ignored.
            this.Properties.AppearanceDisabled.ForeColor = Color.Black;
            this.Properties.AppearanceDisabled.BackColor = Color.FromKnownColor(KnownColor.Control);
            this.Properties.AppearanceDisabled.Options.UseForeColor = true;
        }

        private void ralraRexButtonEdit_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Example: enter the field and click twice; the first press (oddClick 0) selects all
            // text, the second (oddClick 1) is left to the base editor so the caret can be placed.
            if (oddClick == 0)
            {
                this.SelectionStart = 0;
                this.SelectionLength = this.Text.Length;
            }
            oddClick ++;
        }
        #endregion

        #region properties
        public string LastSearchString
        {
            get { return lastSearchString; }
            set { this.lastSearchString = value; }
        }

        public bool SetFromTemplate
        {
            get { return setFromTemplate; }
            set { setFromTemplate = value; }
        }
        #endregion
    }
}
