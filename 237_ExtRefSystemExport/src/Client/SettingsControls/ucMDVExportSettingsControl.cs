/*
 * Edits the folder and the file name of an MDV file export in two text boxes, one row apart.
 * LoadSettings copies both strings from an MDVExportSettings object into the boxes and
 * SaveSettings writes them back. Neither value is checked, and no browse button is offered here.
 */
using System.Windows.Forms;
using ExtRefSystemExport.Client.Exporters;

namespace ExtRefSystemExport.Client.SettingsControls
{
    /// <summary>
    /// Редактор папки и имени файла выгрузки МДВ.
    /// </summary>
    public class ucMDVExportSettingsControl : UserControl, IExportSettingsControl
    {
        private readonly TextBox tbFolder = new TextBox();
        private readonly TextBox tbFileName = new TextBox();

        public ucMDVExportSettingsControl()
        {
            Controls.Add(new Label { Text = "Папка выгрузки:", Left = 3, Top = 6, AutoSize = true });
            tbFolder.SetBounds(110, 3, 220, 20);
            Controls.Add(tbFolder);
            Controls.Add(new Label { Text = "Имя файла:", Left = 3, Top = 32, AutoSize = true });
            tbFileName.SetBounds(110, 29, 220, 20);
            Controls.Add(tbFileName);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(IExportSettings settings)
        {
            // The cast throws InvalidCastException for any other settings type, before either box
            // is touched.
            MDVExportSettings mdv = (MDVExportSettings)settings;
            tbFolder.Text = mdv.Folder;
            tbFileName.Text = mdv.FileName;
        }

        public void SaveSettings(IExportSettings settings)
        {
            MDVExportSettings mdv = (MDVExportSettings)settings;
            mdv.Folder = tbFolder.Text;
            mdv.FileName = tbFileName.Text;
        }
    }
}
