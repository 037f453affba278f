/*
 * Lists the given entries with the first one preselected and closes with OK only while an entry is
 * selected. Double-click, the OK button and Enter all go through the same check. Cancel or Escape
 * closes with Cancel.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Picks one entry (a classifier or a classifier type) from the list it is given.
    /// </summary>
    public class ClassifierSelectForm<T> : Form where T : class
    {
        private ListBox lbItems;
        private Panel pFooter;
        private Button bOK;
        private Button bCancel;

        public ClassifierSelectForm(IEnumerable<T> items)
        {
            this.InitializeComponent();
            foreach (T item in items)
            {
                this.lbItems.Items.Add(item);
            }
            // With no entries, nothing is selected and OK stays disabled.
            if (this.lbItems.Items.Count > 0)
                this.lbItems.SelectedIndex = 0;
            this.bOK.Enabled = this.lbItems.Items.Count > 0;
        }

        /// <summary>
        /// The entry chosen (null when none).
        /// </summary>
        public T SelectedType
        {
            get { return this.lbItems.SelectedItem as T; }
        }

        /// <summary>
        /// Setting DialogResult closes the modal form; with no selection the form stays open.
        /// </summary>
        private void Accept()
        {
            if (this.SelectedType == null)
                return;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lbItems = new ListBox();
            this.pFooter = new Panel();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.SuspendLayout();

            this.lbItems.Dock = DockStyle.Fill;
            this.lbItems.IntegralHeight = false;
            this.lbItems.DoubleClick += delegate { this.Accept(); };

            this.bOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bOK.Location = new Point(154, 3);
            this.bOK.Size = new Size(75, 23);
            this.bOK.Text = "ОК";
            this.bOK.Click += delegate { this.Accept(); };

            this.bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(235, 3);
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.Text = "Отмена";

            this.pFooter.Dock = DockStyle.Bottom;
            this.pFooter.Height = 30;
            this.pFooter.Controls.Add(this.bOK);
            this.pFooter.Controls.Add(this.bCancel);

            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(313, 300);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.pFooter);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
