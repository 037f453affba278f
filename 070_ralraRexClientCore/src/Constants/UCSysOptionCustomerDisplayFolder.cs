/*
 * Edits a system option that holds one folder path, stored as XML with a single FOLDER_PATH
 * element. The text box holds the path, and the button opens a folder browser and copies the
 * chosen folder into it. Object2Control parses the stored XML and falls back to empty settings
 * when parsing fails. Control2Object writes the text box contents back, and no validation is done.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Системная опция "Папка дисплея покупателя"
    /// </summary>
    public class UCSysOptionCustomerDisplayFolder : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private System.Windows.Forms.TextBox FolderBox;
        private System.Windows.Forms.Button GetFolderBtn;

        public UserControl Control
        {
            get { return this; }
        }

        public UCSysOptionCustomerDisplayFolder()
        {
            InitializeComponent();
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            // The text is saved exactly as typed, without checking that the folder exists.
            var s = new CustomerDisplayFolderSettings();
            s.FolderPath = FolderBox.Text;
            item.VALUE = s.ToXml().InnerXml;
        }

        public void Object2Control(SYS_OPTION item)
        {
            var d = new XmlDocument();
            CustomerDisplayFolderSettings s;
            // If parsing fails, FolderPath stays null, and assigning null to TextBox.Text shows an
            // empty box.
            try
            {
                d.LoadXml(item.VALUE);
                s = (CustomerDisplayFolderSettings)d.FromXml(typeof(CustomerDisplayFolderSettings));
            }
            catch
            {
                s = new CustomerDisplayFolderSettings();
            }
            
            FolderBox.Text = s.FolderPath;
        }

        /// <summary>
        /// If the dialog is cancelled, the method returns early and the existing text is kept.
        /// </summary>
        private void GetFolderBtn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            this.FolderBox.Text = dlg.SelectedPath;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FolderBox = new System.Windows.Forms.TextBox();
            this.GetFolderBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FolderBox
            // 
            this.FolderBox.Location = new Point(4, 4);
            this.FolderBox.Name = "FolderBox";
            this.FolderBox.Size = new Size(313, 20);
            this.FolderBox.TabIndex = 0;
            // 
            // GetFolderBtn
            // 
            this.GetFolderBtn.Location = new Point(323, 4);
            this.GetFolderBtn.Name = "GetFolderBtn";
            this.GetFolderBtn.Size = new Size(31, 20);
            this.GetFolderBtn.TabIndex = 1;
            this.GetFolderBtn.Text = "...";
            this.GetFolderBtn.UseVisualStyleBackColor = true;
            this.GetFolderBtn.Click += new EventHandler(this.GetFolderBtn_Click);
            // 
            // UCSysOptionCustomerDisplayFolder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.GetFolderBtn);
            this.Controls.Add(this.FolderBox);
            this.Name = "UCSysOptionCustomerDisplayFolder";
            this.Size = new Size(357, 129);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// FolderPath is written to and read from the FOLDER_PATH element of the option's XML.
    /// </summary>
    class CustomerDisplayFolderSettings
    {
        [XmlProperty("FOLDER_PATH")]
        public string FolderPath { get; set; }
    }
}
