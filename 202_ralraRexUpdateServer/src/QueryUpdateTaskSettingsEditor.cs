/*
 * Edits the RemoteUrl of one QueryUpdateTaskSettings through a text box: LoadSettings fills the
 * box, SaveSettings writes it back, and each edit raises ControlDataChanged. LoadSettings must be
 * called first.
 */
using System.Windows.Forms;

namespace ralraRex.UpdateServer
{
    public partial class QueryUpdateTaskSettingsEditor : UserControl, ITaskSettingsEditor
    {
        private QueryUpdateTaskSettings _settings;

        public QueryUpdateTaskSettingsEditor()
        {
            InitializeComponent();
        }
        #region ITaskSettingsEditor Members

        public void LoadSettings(ITaskSettings settings)
        {
            // Settings of any other type make this cast throw, and the kept instance is the one
            // SaveSettings later updates.
            _settings = (QueryUpdateTaskSettings)settings;

            // Assigning a different text fires TextChanged, so loading also raises
            // ControlDataChanged.
            teURLAddress.Text = _settings.RemoteUrl;
        }

        public void SaveSettings()
        {
            _settings.RemoteUrl = teURLAddress.Text;
        }

        public event System.EventHandler ControlDataChanged;

        protected virtual void OnControlDataChanged(System.EventArgs e)
        {
            if (ControlDataChanged != null)
            {
                ControlDataChanged(this, e);
            }
        }

        #endregion

        private void teURLAddress_TextChanged(object sender, System.EventArgs e)
        {
            OnControlDataChanged(e);
        }
    }
}
