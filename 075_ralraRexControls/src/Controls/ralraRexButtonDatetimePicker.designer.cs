using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Controls.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.Obsolete]
    public class ralraRexButtonDateTimePicker : ralraRexButtonEdit
    {
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit fProperties;
        private System.ComponentModel.Container components = null;
        public ralraRexButtonDateTimePicker(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
            _timeOfDay = new TimeSpan(0, 0, 0);
        }

        public ralraRexButtonDateTimePicker()
        {
            InitializeComponent();
        }

        #region Code, der vom Komponenten-Designer generiert wird
        /// <summary>
        /// Bereinigen, alle verwendeten Ressourcen.
        /// </summary>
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
            this.fProperties = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Properties)).BeginInit();
            // 
            // fProperties
            // 
            this.fProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.fProperties.Name = "fProperties";
            // 
            // Properties
            // 
            this.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.Properties.Mask.EditMask = "\\d{2}\\.\\d{2}\\.\\d{4}";
            this.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.Properties.Name = "fProperties";
            this.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ralraRexButtonDateTimePicker_ButtonClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ralraRexButtonDateTimePicker_KeyDown);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.ralraRexButtonDateTimePicker_Validating);
            this.Enter += new System.EventHandler(this.ralraRexButtonDateTimePicker_Enter);
            this.Leave += new System.EventHandler(this.ralraRexButtonDateTimePicker_Leave);
            this.AttachButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ralraRexButtonDateTimePicker_ButtonClick);
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Properties)).EndInit();
        }
        #endregion

        private void ralraRexButtonDateTimePicker_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (frmDateTimePicker frm = new frmDateTimePicker())
            {
                frm.Top = Parent.Top + Parent.Height - Parent.ClientRectangle.Height + Top + Height;
                frm.Left = Parent.Left + Left;
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    Text = frm.SelectedDate.ToString();
                }
            }
        }

        private void ralraRexButtonDateTimePicker_Leave(object sender, EventArgs e)
        {
            if (Enabled == true)
                BackColor = Color.White;
            else
                BackColor = Properties.AppearanceDisabled.BackColor;
        }

        private void SetDateTime(DateTime date)
        {
            Text = date.Day.ToString("0#") + "." + date.Month.ToString("0#") + "." + date.Year.ToString("000#");
        }

        private void ralraRexButtonDateTimePicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                DateTime date = DateTime.Parse(Text);
                SetDateTime(date);
                Properties.Appearance.BackColor = Color.White;
            }
            catch (Exception)
            {
                Properties.Appearance.BackColor = Color.Red;
                e.Cancel = true;
            }
        }

        private void ralraRexButtonDateTimePicker_Enter(object sender, EventArgs e)
        {
            BackColor = Color.Yellow;
            this.SelectionStart = 0;
            this.SelectionLength = 0;
        }

        private void ralraRexButtonDateTimePicker_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SendKeys.Send("{Tab}");
            }
        }

        private TimeSpan _timeOfDay;
        public DateTime Value
        {
            get
            {
                DateTime res;
                try
                {
                    res = DateTime.Parse(Text).Add(_timeOfDay);
                }
                catch
                {
                    res = DateTime.MinValue;
                }
                return res;
            }
            set
            {
                SetDateTime(value);
                _timeOfDay = value.TimeOfDay;
            }
        }
    }
}
