/*
 * Dialog that edits the delivery address of the INTERNET_ORDER_ADDRESS passed in through Address.
 * The setter shows its text, or an empty box for null. OK rejects a blank address; otherwise it
 * writes the trimmed text into the same object and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Адрес доставки интернет-заказов: правит переданный объект Address; адрес обязателен.
    /// </summary>
    public class FrmInternetOrderAddress : Form
    {
        private TextBox textAddress;
        private Label labelAddress;
        private UCButtonsPanel ucButtonsPanel;
        private INTERNET_ORDER_ADDRESS address;

        public FrmInternetOrderAddress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Редактируемый адрес; изменения переносятся в него только по ОК.
        /// </summary>
        public INTERNET_ORDER_ADDRESS Address
        {
            get { return address; }
            set
            {
                address = value;
                // ButtonOkClick writes into address, so a non-null object must be assigned before
                // the user confirms.
                textAddress.Text = address == null ? string.Empty : address.ADDRESS;
            }
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            // Whitespace-only input keeps the dialog open and returns the focus to the address
            // box.
            if (string.IsNullOrWhiteSpace(textAddress.Text))
            {
                MessageBox.Show(this, "Не указан адрес.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textAddress.Focus();
                return;
            }
            address.ADDRESS = textAddress.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelAddress = new Label();
            this.textAddress = new TextBox();
            this.ucButtonsPanel = new UCButtonsPanel();
            this.SuspendLayout();
            // 
            // labelAddress
            // 
            this.labelAddress.AutoSize = true;
            this.labelAddress.Location = new System.Drawing.Point(9, 9);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Text = "Адрес:";
            // 
            // textAddress
            // 
            this.textAddress.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textAddress.Location = new System.Drawing.Point(12, 27);
            this.textAddress.MaxLength = 500;
            this.textAddress.Multiline = true;
            this.textAddress.Name = "textAddress";
            this.textAddress.Size = new System.Drawing.Size(410, 80);
            this.textAddress.TabIndex = 0;
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Dock = DockStyle.Bottom;
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.TabIndex = 1;
            this.ucButtonsPanel.ButtonOkClick += new EventHandler(this.ButtonOkClick);
            // 
            // FrmInternetOrderAddress
            // 
            this.CancelButton = this.ucButtonsPanel.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(434, 152);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.textAddress);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInternetOrderAddress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Адрес доставки";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
