/*
 * Edits the folder of a SamaraExportSettings object in a text box, with a "..." button that opens
 * a folder browser. The path moves between the settings and the box unchanged in LoadSettings and
 * SaveSettings, and nothing checks that it exists.
 */
using System.Windows.Forms;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.SettingsControls
{
    /// <summary>
    /// Редактор папки, в которую пишутся файлы выгрузки (SamaraExportSettings).
    /// </summary>
    public class ucSamaraExportSettingsControl : UserControl, IExportSettingsControl
    {
        private readonly TextBox tbFolder = new TextBox();

        public ucSamaraExportSettingsControl()
        {
            Label label = new Label { Text = "Папка выгрузки:", Left = 3, Top = 6, AutoSize = true };
            tbFolder.SetBounds(110, 3, 220, 20);
            Button bBrowse = new Button { Text = "...", Left = 335, Top = 2, Width = 24 };
            bBrowse.Click += delegate
            {
                // The browser starts at the path already in the box and is disposed by the using
                // block when it closes.
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = tbFolder.Text })
                {
                    // The typed path is replaced only when the user confirms with OK.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        tbFolder.Text = dialog.SelectedPath;
                }
            };
            Controls.Add(label);
            Controls.Add(tbFolder);
            Controls.Add(bBrowse);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportSettings settings)
        {
            tbFolder.Text = ((SamaraExportSettings)settings).Folder;
        }

        public void SaveSettings(IExportSettings settings)
        {
            ((SamaraExportSettings)settings).Folder = tbFolder.Text;
        }
    }
}
