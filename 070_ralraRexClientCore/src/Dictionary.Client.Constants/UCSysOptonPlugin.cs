/*
 * Extends the text editor with a browse button. The user picks a .dll or .exe, and only its file
 * name, without the folder, goes into the text box, so the base class's length check and
 * encryption still apply on save.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Редактор имени файла сборки (плагина): имя вводится или выбирается в диалоге.
    /// </summary>
    public class UCSysOptonPlugin : UCSysOptonText
    {
        public UCSysOptonPlugin()
        {
            // The text box is narrowed to leave room for the button at x=277.
            txtValue.Size = new Size(270, 20);
            var btnBrowse = new Button { Text = "...", Location = new Point(277, 2), Size = new Size(26, 22), Name = "btnBrowse" };
            btnBrowse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "Сборки (*.dll;*.exe)|*.dll;*.exe" })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        txtValue.Text = Path.GetFileName(dlg.FileName);
                }
            };
            Controls.Add(btnBrowse);
            Name = "UCSysOptonPlugin";
        }
    }
}
