/*
 * Wizard panel where the user picks the invoice format, either with a radio button that creates a
 * fresh TextMapper or XmlMapper, or by loading a saved settings file through BaseMapper.Load. The
 * panel owns the chosen mapper and the settings path. It marks itself valid exactly when a mapper
 * exists and announces changes through MapperChanged and SettingsFileChanged. Init pulls an
 * existing mapper and path from the host through ReceiveMapper and ReceiveSettingFile.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.GenericInvoiceLoader.Panel
{
    public partial class FormatPanel : BasePanel
    {
        public event GetMapper ReceiveMapper;
        public System.EventHandler MapperChanged;
        public event GetExampleFile ReceiveSettingFile;
        public event System.EventHandler SettingsFileChanged;
        private BaseMapper mapper;
        private string settingsFile;
        /// <summary>
        /// Set to false while InitControls sets the radio buttons, so those programmatic changes do
        /// not run FormatChanged and replace the mapper that was just loaded.
        /// </summary>
        private bool canChangeFormat = true;

        public FormatPanel()
        {
            InitializeComponent();
            Init();            
        }

        public BaseMapper Mapper { get { return mapper; } }

        /// <summary>
        /// Both radio buttons raise this, so a single switch between them can run it twice. Each
        /// run builds a new mapper from whichever button is checked at that moment and drops any
        /// loaded settings file.
        /// </summary>
        private void FormatChanged(object sender, EventArgs e)
        {
            if (canChangeFormat)
            {
                mapper = null;
                if (rbText.Checked)
                {
                    mapper = new TextMapper();
                    settingsFile = "";
                    lFile.Text = settingsFile;
                }
                if (rbXml.Checked)
                {
                    mapper = new XmlMapper();
                    settingsFile = "";
                    lFile.Text = settingsFile;
                }
                RaiseMapperChanged();
                RaiseSettingsFileChanged();
            }
        }

        private void RaiseSettingsFileChanged()
        {
            if (SettingsFileChanged != null) SettingsFileChanged(this, EventArgs.Empty);
        }
        
        private void RaiseMapperChanged()
        {
            isValid = (mapper != null);
            if (MapperChanged != null) MapperChanged(this, EventArgs.Empty);
        }

        private void bLoad_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "xml файлы|*.xml";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Load returns null for a missing, malformed or unrecognised file. InitControls
                // then unchecks both buttons and clears the path assigned on the next line.
                mapper = BaseMapper.Load(openFileDialog.FileName);
                settingsFile = openFileDialog.FileName;
                InitControls();
                RaiseMapperChanged();
                RaiseSettingsFileChanged();
            }
        }

        private void InitControls()
        {
            canChangeFormat = false;
            if (mapper is TextMapper) rbText.Checked = true;
            if (mapper is XmlMapper) rbXml.Checked = true;
            if (mapper == null)
            {
                rbText.Checked = false;
                rbXml.Checked = false;
                settingsFile = "";
                lFile.Text = settingsFile;
            }
            else 
            {
                // string.Format renders a null path, which is what comes back when no
                // ReceiveSettingFile handler is attached, as an empty label.
                lFile.Text = string.Format("{0}", settingsFile);
            }
            canChangeFormat = true;
        }

        public override Boolean IsValid() {
            return isValid;
        }

        /// <summary>
        /// Unchecking a checked button here runs FormatChanged, which finds neither button checked
        /// and raises MapperChanged with a null mapper.
        /// </summary>
        public override void ClearValid() {
            base.ClearValid();
            mapper = null;
            rbText.Checked = false;
            rbXml.Checked = false;
        }

        /// <summary>
        /// When this runs from the constructor, no handler can be attached yet, so the mapper is
        /// null and the controls start cleared.
        /// </summary>
        public override void Init()
        {
            base.Init();
            mapper = RaiseReciveMapper();
            if (mapper != null)
            {
                settingsFile = RaiseReceiveSettingFile();
                RaiseMapperChanged();
            }
            InitControls();
        }

        public string SettingsFile { get { return settingsFile; } }

        private BaseMapper RaiseReciveMapper()      
        { 
            if (ReceiveMapper != null) return ReceiveMapper(); 
            return null; 
        }

        private string RaiseReceiveSettingFile()
        {
            if (ReceiveSettingFile != null) return ReceiveSettingFile();
            return null;
        }
    }
}
