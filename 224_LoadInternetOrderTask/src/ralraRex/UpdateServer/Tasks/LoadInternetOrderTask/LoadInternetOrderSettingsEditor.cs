/*
 * A WinForms user control that edits a LoadInternetOrderTaskSettings object: LoadSettings keeps
 * the object and copies its data folder, file mask and two reserve flags into the controls, and
 * SaveSettings writes the control values back to that same object. LoadSettings must be called
 * before SaveSettings. Edits to either text box, and a folder picked in the dialog, raise
 * ControlDataChanged; toggling the check boxes does not.
 */
namespace ralraRex.UpdateServer.Tasks.LoadInternetOrderTask
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class LoadInternetOrderSettingsEditor : UserControl, ITaskSettingsEditor
    {
        /// <summary>
        /// Stays null until LoadSettings runs, so calling SaveSettings first would fail on a null
        /// reference.
        /// </summary>
        private LoadInternetOrderTaskSettings _settings = null;
        private IContainer components = null;
        private Button btnOpenFolder;
        private TextBox tbPathOfDataFile;
        private Label label1;
        private TextBox tbDataFileMask;
        private Label label2;
        private CheckBox cbAutoReserve;
        private CheckBox cbAutoPreliminaryReserve;

        public LoadInternetOrderSettingsEditor()
        {
            this.InitializeComponent();
        }

        public void LoadSettings(ITaskSettings settings)
        {
            // The cast throws InvalidCastException if any other ITaskSettings implementation is
            // passed in.
            this._settings = (LoadInternetOrderTaskSettings)settings;
            this.tbPathOfDataFile.Text = this._settings.PathOfDataFile;
            this.tbDataFileMask.Text = this._settings.DataFileMask;
            this.cbAutoReserve.Checked = this._settings.AutoReserve;
            this.cbAutoPreliminaryReserve.Checked = this._settings.AutoPreliminaryReserve;
        }

        public void SaveSettings()
        {
            this._settings.PathOfDataFile = this.tbPathOfDataFile.Text;
            this._settings.DataFileMask = this.tbDataFileMask.Text;
            this._settings.AutoReserve = this.cbAutoReserve.Checked;
            this._settings.AutoPreliminaryReserve = this.cbAutoPreliminaryReserve.Checked;
        }

        public event EventHandler ControlDataChanged;

        protected void OnControlDataChanged(EventArgs e)
        {
            // Nothing is raised when no handler is subscribed.
            if (this.ControlDataChanged != null)
            {
                this.ControlDataChanged(this, e);
            }
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The dialog reuses the folder label as its prompt and opens at the path currently
            // typed in.
            dlg.Description = this.label1.Text;
            dlg.SelectedPath = this.tbPathOfDataFile.Text;
            dlg.ShowNewFolderButton = true;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Assigning a different path also fires tbPathOfDataFile_TextChanged, so listeners
                // can receive ControlDataChanged twice for one choice.
                this.tbPathOfDataFile.Text = dlg.SelectedPath;
                this.OnControlDataChanged(EventArgs.Empty);
            }
        }

        private void tbPathOfDataFile_TextChanged(object sender, EventArgs e)
        {
            this.OnControlDataChanged(e);
        }

        private void tbDataFileMask_TextChanged(object sender, EventArgs e)
        {
            this.OnControlDataChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOpenFolder = new System.Windows.Forms.Button();
            this.tbPathOfDataFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbDataFileMask = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbAutoReserve = new System.Windows.Forms.CheckBox();
            this.cbAutoPreliminaryReserve = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenFolder.Location = new System.Drawing.Point(330, 32);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.Size = new System.Drawing.Size(22, 21);
            this.btnOpenFolder.TabIndex = 4;
            this.btnOpenFolder.Text = "...";
            this.btnOpenFolder.UseVisualStyleBackColor = true;
            this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
            // 
            // tbPathOfDataFile
            // 
            this.tbPathOfDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPathOfDataFile.Location = new System.Drawing.Point(14, 33);
            this.tbPathOfDataFile.Name = "tbPathOfDataFile";
            this.tbPathOfDataFile.Size = new System.Drawing.Size(312, 20);
            this.tbPathOfDataFile.TabIndex = 5;
            this.tbPathOfDataFile.Text = "c:\\InternetOrderXml\\";
            this.tbPathOfDataFile.TextChanged += new System.EventHandler(this.tbPathOfDataFile_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(229, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Путь к файлам с даннами Интернет заказа";
            // 
            // tbDataFileMask
            // 
            this.tbDataFileMask.Location = new System.Drawing.Point(14, 77);
            this.tbDataFileMask.Name = "tbDataFileMask";
            this.tbDataFileMask.Size = new System.Drawing.Size(194, 20);
            this.tbDataFileMask.TabIndex = 7;
            this.tbDataFileMask.Text = "InternetOrder_*.Xml";
            this.tbDataFileMask.TextChanged += new System.EventHandler(this.tbDataFileMask_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Маска файла:";
            // 
            // cbAutoReserve
            // 
            this.cbAutoReserve.AutoSize = true;
            this.cbAutoReserve.Location = new System.Drawing.Point(16, 120);
            this.cbAutoReserve.Name = "cbAutoReserve";
            this.cbAutoReserve.Size = new System.Drawing.Size(321, 17);
            this.cbAutoReserve.TabIndex = 9;
            this.cbAutoReserve.Text = "Запускать процедуру авторезервирования (склад робота)";
            this.cbAutoReserve.UseVisualStyleBackColor = true;
            // 
            // cbAutoPreliminaryReserve
            // 
            this.cbAutoPreliminaryReserve.AutoSize = true;
            this.cbAutoPreliminaryReserve.Location = new System.Drawing.Point(16, 143);
            this.cbAutoPreliminaryReserve.Name = "cbAutoPreliminaryReserve";
            this.cbAutoPreliminaryReserve.Size = new System.Drawing.Size(346, 17);
            this.cbAutoPreliminaryReserve.TabIndex = 10;
            this.cbAutoPreliminaryReserve.Text = "Запускать процедуру авторезервирования (перед сборкой ИЗ)";
            this.cbAutoPreliminaryReserve.UseVisualStyleBackColor = true;
            // 
            // LoadInternetOrderSettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbAutoPreliminaryReserve);
            this.Controls.Add(this.cbAutoReserve);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbDataFileMask);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbPathOfDataFile);
            this.Controls.Add(this.btnOpenFolder);
            this.Name = "LoadInternetOrderSettingsEditor";
            this.Size = new System.Drawing.Size(361, 168);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
