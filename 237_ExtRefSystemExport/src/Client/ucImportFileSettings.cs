/*
 * Edits the file name and code page of a file-based code loader, using a text box with a file-open
 * browse button and a drop-down of three fixed code page values. LoadSettings and SaveSettings
 * cast the loader to AbstractFileCodeLoader, so they throw InvalidCastException for a loader that
 * does not derive from it.
 */
using System.Windows.Forms;
using ExtRefSystemExport.BusinessObjects;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Файл и кодировка, из которых загрузчик читает коды.
    /// </summary>
    public class ucImportFileSettings : UserControl, IImporterSettingsControl
    {
        private readonly TextBox tbFileName = new TextBox();
        private readonly ComboBox cbEncoding = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public ucImportFileSettings()
        {
            cbEncoding.Items.AddRange(new object[] { new EncodingDescription(0), new EncodingDescription(866), new EncodingDescription(1251) });
            Controls.Add(new Label { Text = "Файл:", Left = 3, Top = 6, AutoSize = true });
            tbFileName.SetBounds(90, 3, 240, 20);
            Controls.Add(tbFileName);
            Button bBrowse = new Button { Text = "...", Left = 335, Top = 2, Width = 24 };
            bBrowse.Click += delegate
            {
                // The open dialog starts from the current file name, and only OK changes the box.
                using (OpenFileDialog dialog = new OpenFileDialog { FileName = tbFileName.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        tbFileName.Text = dialog.FileName;
                }
            };
            Controls.Add(bBrowse);
            Controls.Add(new Label { Text = "Кодировка:", Left = 3, Top = 32, AutoSize = true });
            cbEncoding.SetBounds(90, 29, 240, 21);
            Controls.Add(cbEncoding);
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void LoadSettings(AbstractCodeLoader loader)
        {
            AbstractFileCodeLoader file = (AbstractFileCodeLoader)loader;
            tbFileName.Text = file.FileName;
            // The stored code page is matched through the description type's equality, so a value
            // other than the three listed finds no item.
            cbEncoding.SelectedItem = new EncodingDescription(file.CodePage);
        }

        public void SaveSettings(AbstractCodeLoader loader)
        {
            AbstractFileCodeLoader file = (AbstractFileCodeLoader)loader;
            file.FileName = tbFileName.Text;
            // With no selection the code page is saved as 0.
            file.CodePage = cbEncoding.SelectedItem == null ? 0 : ((EncodingDescription)cbEncoding.SelectedItem).CodePage;
        }
    }
}
