/*
 * Modal dialog that asks for a backup file name. The text box starts with a name built from the
 * current time, and the browse button fills it from a save dialog. OK closes the form with
 * DialogResult.OK only when the trimmed name is not empty, and the caller reads FileName after
 * ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Client.Core
{
    /// <summary>
    /// Запрос файла резервной копии базы данных. Путь разрешается сервером БД, поэтому он должен
    /// быть доступен серверу.
    /// </summary>
    public class DoBackupForm : Form
    {
        private readonly TextBox txtFileName = new TextBox();
        private readonly Button btnBrowse = new Button();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public DoBackupForm()
        {
            Text = "Резервное копирование базы данных";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(480, 100);

            var label = new Label
            {
                Text = "Файл резервной копии (путь на сервере БД):",
                Location = new Point(10, 10),
                AutoSize = true
            };
            txtFileName.Name = "txtFileName";
            txtFileName.SetBounds(10, 32, 420, 20);
            // The pattern yields "backup_" followed by the date and the time to the minute, so
            // backups made in different minutes get different default names.
            txtFileName.Text = string.Format("backup_{0:yyyyMMdd_HHmm}.bak", DateTime.Now);
            btnBrowse.Text = "...";
            btnBrowse.SetBounds(435, 31, 35, 22);
            btnBrowse.Click += btnBrowse_Click;
            btnOk.Text = "OK";
            btnOk.SetBounds(314, 66, 75, 23);
            btnOk.Click += btnOk_Click;
            btnCancel.Text = "Отмена";
            btnCancel.SetBounds(395, 66, 75, 23);
            // A button with DialogResult.Cancel closes the modal form without needing a handler.
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { label, txtFileName, btnBrowse, btnOk, btnCancel });
            // Enter triggers btnOk_Click, so the empty-name check also runs from the keyboard.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public string FileName
        {
            get { return txtFileName.Text.Trim(); }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Резервные копии (*.bak)|*.bak|Все файлы (*.*)|*.*";
                // The current text seeds the dialog, and the full chosen path replaces it.
                dialog.FileName = txtFileName.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFileName.Text = dialog.FileName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (FileName.Length == 0)
            {
                MessageBox.Show(this, "Укажите файл резервной копии", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Setting DialogResult on a modal form closes it; the early return above keeps the
            // form open.
            DialogResult = DialogResult.OK;
        }
    }
}
