// Written for the build: the settings editor was missing from the first commit. The task's only
// edited setting is the exchange address (Url); LastImportedGoodsFileDate is kept by the task itself.
using System;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    class SettingsEditor : UserControl, ITaskSettingsEditor
    {
        private TaskSettings _settings;

        private readonly TextBox tbUrl = new TextBox();

        public SettingsEditor()
        {
            Controls.Add(new Label { Text = "URL обмена", Location = new System.Drawing.Point(3, 6), AutoSize = true });
            tbUrl.Location = new System.Drawing.Point(100, 3);
            tbUrl.Width = 300;
            tbUrl.TextChanged += (sender, e) => OnControlDataChanged(EventArgs.Empty);
            Controls.Add(tbUrl);
            Size = new System.Drawing.Size(410, 30);
        }

        public void LoadSettings(ITaskSettings settings)
        {
            _settings = (TaskSettings)settings;
            tbUrl.Text = _settings.Url;
        }

        public void SaveSettings()
        {
            _settings.Url = tbUrl.Text;
        }

        public event EventHandler ControlDataChanged;

        private void OnControlDataChanged(EventArgs e)
        {
            if (ControlDataChanged != null)
                ControlDataChanged(this, e);
        }
    }
}
