/*
 * Edits a free-text system option in a multiline box, with a length check and optional encryption.
 * Object2Control remembers the SYS_OPTION and shows its VALUE. ValidateValues reads MaxLength from
 * that remembered option, so it must run after Object2Control. Control2Object encrypts the text
 * when the option's property is marked encrypted and writes the result to both VALUE and
 * DISPLAY_VALUE.
 */
using System;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;



namespace ralraRex.Client.Core.OptionsEx
{
	public class UCSysOptonMultilineText : System.Windows.Forms.UserControl, ralraRex.BusinessObjects.ISysOptionEditor
	{
		public UCSysOptonMultilineText()
		{
            this.InitializeComponent();
		}

        #region ISysOptionEditor Members

        public Exception ValidateValues()
        {
            Exception ret = null;

            int maxLength = editObject.Property.MaxLength;

            // A MaxLength of zero or less turns the check off; with MaxLength 10, an 11-character
            // text returns an error.
            if (maxLength > 0 && txtValue.Text.Length > maxLength)
            {
                ret = new Exception(string.Format("Длина строки превышает {0}", maxLength));
            }

            return ret;
        }

        public void Object2Control(SYS_OPTION editObject)
        {
            this.editObject = editObject;
            this.txtValue.Value = editObject.VALUE;
        }

        public void Control2Object(SYS_OPTION editObject)
        {
            string s = null;

            s = this.txtValue.Value;

            // Text that already begins with "=" is stored as typed, even for encrypted options.
            if (editObject.Property.IsEncrypted && !s.StartsWith("="))
            {
                s = Utils.Encrypt(s);
            }

            editObject.VALUE = s;
            editObject.DISPLAY_VALUE = s;
        }

        public System.Windows.Forms.UserControl Control
        {
            get { return this; }
        }

        #endregion

        /// <summary>
        /// Assigned only in Object2Control.
        /// </summary>
        private SYS_OPTION editObject;
        private System.ComponentModel.IContainer components;
        private ralraRex.Controls.NewControls.ralraRexTextEdit txtValue;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtValue = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.SuspendLayout();
            // 
            // txtValue
            // 
            this.txtValue.BackColor = System.Drawing.SystemColors.Window;
            this.txtValue.DataMember = "NAME";
            this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtValue.EnterMoveNextControl = true;
            this.txtValue.Location = new System.Drawing.Point(0, 0);
            this.txtValue.Multiline = true;
            this.txtValue.Name = "txtValue";
            this.txtValue.NumericOnly = false;
            this.txtValue.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtValue.Size = new System.Drawing.Size(279, 104);
            this.txtValue.TabIndex = 1;
            this.txtValue.Value = "";
            // 
            // UCSysOptonMultilineText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.txtValue);
            this.Name = "UCSysOptonMultilineText";
            this.Size = new System.Drawing.Size(279, 104);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
