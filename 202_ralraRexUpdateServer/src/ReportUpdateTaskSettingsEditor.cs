/*
 * Edits a ReportUpdateTaskSettings object in a WinForms user control. A drop-down picks the update
 * type and a text box holds the remote URL; for the NewerArchive type, an archive prefix and a
 * starting version are also shown. LoadSettings keeps the settings object and copies its values
 * into the controls, and SaveSettings later writes the control values back into that same object,
 * so it must follow LoadSettings. Every edit raises ControlDataChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.UpdateServer.Common.Tasks.ReportUpdateTask;

namespace ralraRex.UpdateServer
{
    public class ReportUpdateTaskSettingsEditor : UserControl, ITaskSettingsEditor
    {
        /// <summary>
        /// Object given to LoadSettings and written by SaveSettings; it stays null until
        /// LoadSettings runs.
        /// </summary>
        private ReportUpdateTaskSettings settings;

        private System.ComponentModel.IContainer components = null;
        private Label lblURLAddress;
        private Label lPrefix;
        private TextBox tbPrefix;
        private Label label4;
        private ComboBox cbType;
        private TextBox teURLAddress;
        private Label lVer;
        private ralraRexNumericBox nbVer;

        public ReportUpdateTaskSettingsEditor()
        {
            // This wires cbType_SelectedIndexChanged before the items are added, so selecting
            // index 0 below sets the prefix and version visibility for the first type.
            this.InitializeComponent();

            foreach (ReportUpdateTaskType type in ReportUpdateTaskTypeDescription.List)
                cbType.Items.Add(new ReportUpdateTaskTypeDescription(type));
            if (cbType.Items.Count > 0) cbType.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region IEditor Members

        public void LoadSettings(ITaskSettings settings)
        {
            this.settings = (ReportUpdateTaskSettings) settings;

            this.cbType.SelectedItem = new ReportUpdateTaskTypeDescription(this.settings.ReportUpdateType);
            this.teURLAddress.Text = this.settings.RemoteUrl;
            // The box shows the next archive number, one above the stored latest, so a stored 4
            // shows 5. For other types it resets to 1 and the prefix box keeps its text.
            this.nbVer.Value = 1;
            if (this.settings.ReportUpdateType == ReportUpdateTaskType.NewerArchive)
            {
                this.tbPrefix.Text = this.settings.ArchivePrefix;
                this.nbVer.Value = this.settings.LatestReportArchiveNumber +1 ;
            }
        }

        public void SaveSettings()
        {
            // Falls back to NewReport when nothing is selected.
            var type = ReportUpdateTaskType.NewReport;

            var selectedItem = this.cbType.SelectedItem as ReportUpdateTaskTypeDescription;
            if (selectedItem != null)
                type = selectedItem.Type;
            
            settings.ReportUpdateType = type;
            settings.RemoteUrl = this.teURLAddress.Text;
            // Prefix and archive number are written only for NewerArchive; other types keep the
            // stored values.
            if (settings.ReportUpdateType == ReportUpdateTaskType.NewerArchive)
            {
                settings.ArchivePrefix = tbPrefix.Text;
                int ver = (int) nbVer.Value;
                // Undoes the +1 from LoadSettings, so 5 saves as 4. A 0 stays 0 and therefore
                // reloads as 1.
                if (ver > 0) ver--;
                settings.LatestReportArchiveNumber = ver;
            }
        }

        public event EventHandler ControlDataChanged;

        protected virtual void OnControlDataChanged(EventArgs e)
        {
            if (ControlDataChanged != null)
                ControlDataChanged(this, e);
        }

        private void teURLAddress_TextChanged(object sender, System.EventArgs e)
        {
            this.OnControlDataChanged(System.EventArgs.Empty);
        }

        #endregion
        #region EventHandlers
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedItem = this.cbType.SelectedItem as ReportUpdateTaskTypeDescription;
            // Visible only while NewerArchive is selected; no selection hides them.
            nbVer.Visible =
                lVer.Visible = 
                    tbPrefix.Visible = 
                        lPrefix.Visible = 
                            selectedItem != null && selectedItem.Type == ReportUpdateTaskType.NewerArchive;
            
            OnControlDataChanged(EventArgs.Empty);
        }

        private void nbVer_ValueChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
        }

        private void tbPrefix_TextChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.lblURLAddress = new Label();
            this.lPrefix = new Label();
            this.tbPrefix = new TextBox();
            this.label4 = new Label();
            this.cbType = new ComboBox();
            this.teURLAddress = new TextBox();
            this.lVer = new Label();
            this.nbVer = new ralraRexNumericBox();
            this.SuspendLayout();
            // 
            // lblURLAddress
            // 
            this.lblURLAddress.AutoSize = true;
            this.lblURLAddress.Location = new Point(34, 33);
            this.lblURLAddress.Name = "lblURLAddress";
            this.lblURLAddress.Padding = new Padding(0, 3, 0, 0);
            this.lblURLAddress.Size = new Size(16, 16);
            this.lblURLAddress.TabIndex = 2;
            this.lblURLAddress.Text = "в:";
            // 
            // lPrefix
            // 
            this.lPrefix.AutoSize = true;
            this.lPrefix.Location = new Point(53, 59);
            this.lPrefix.Name = "lPrefix";
            this.lPrefix.Size = new Size(94, 13);
            this.lPrefix.TabIndex = 4;
            this.lPrefix.Text = "Префикс архива:";
            this.lPrefix.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbPrefix
            // 
            this.tbPrefix.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbPrefix.Location = new Point(153, 56);
            this.tbPrefix.Name = "tbPrefix";
            this.tbPrefix.Size = new Size(78, 20);
            this.tbPrefix.TabIndex = 5;
            this.tbPrefix.TextChanged += new EventHandler(this.tbPrefix_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(3, 6);
            this.label4.Name = "label4";
            this.label4.Padding = new Padding(0, 3, 0, 0);
            this.label4.Size = new Size(47, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "Искать:";
            // 
            // cbType
            // 
            this.cbType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new Point(56, 3);
            this.cbType.Name = "cbType";
            this.cbType.Size = new Size(350, 21);
            this.cbType.TabIndex = 1;
            this.cbType.SelectedIndexChanged += new EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // teURLAddress
            // 
            this.teURLAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.teURLAddress.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.teURLAddress.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            this.teURLAddress.Location = new Point(56, 30);
            this.teURLAddress.Margin = new Padding(3, 10, 3, 3);
            this.teURLAddress.Name = "teURLAddress";
            this.teURLAddress.Size = new Size(350, 20);
            this.teURLAddress.TabIndex = 3;
            this.teURLAddress.TextChanged += new EventHandler(this.teURLAddress_TextChanged);
            // 
            // lVer
            // 
            this.lVer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lVer.AutoSize = true;
            this.lVer.Location = new Point(237, 59);
            this.lVer.Name = "lVer";
            this.lVer.Size = new Size(101, 13);
            this.lVer.TabIndex = 6;
            this.lVer.Text = "Начиная с версии:";
            this.lVer.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nbVer
            // 
            this.nbVer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.nbVer.DecimalPlaces = 0;
            this.nbVer.DecimalSeparator = '.';
            this.nbVer.Location = new Point(344, 56);
            this.nbVer.MaxLength = 6;
            this.nbVer.Name = "nbVer";
            this.nbVer.Positive = true;
            this.nbVer.Size = new Size(62, 20);
            this.nbVer.TabIndex = 7;
            this.nbVer.Text = "0";
            this.nbVer.ThousandSeparator = '\0';
            this.nbVer.TypingMode = default(TypingMode);
            this.nbVer.Value = 0m;
            this.nbVer.ValueChanged += new EventHandler(this.nbVer_ValueChanged);
            // 
            // ReportUpdateTaskSettingsEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lPrefix);
            this.Controls.Add(this.tbPrefix);
            this.Controls.Add(this.lVer);
            this.Controls.Add(this.nbVer);
            this.Controls.Add(this.teURLAddress);
            this.Controls.Add(this.lblURLAddress);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.label4);
            this.Name = "ReportUpdateTaskSettingsEditor";
            this.Size = new Size(409, 79);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
