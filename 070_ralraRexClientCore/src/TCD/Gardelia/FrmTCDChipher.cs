/*
 * Modal dialog that collects the path of a Chipher terminal export file. The caller reads Filename
 * after DialogResult.OK. The path can be typed or chosen in a file browser. Import closes the
 * dialog only when a file exists at that path, so an OK result means the file existed when it was
 * confirmed.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ralraRex.Client.Core.TCD.Gardelia
{
    /// <summary>
    /// Выбор файла выгрузки ТСД Chipher (строки с полями через ";").
    /// </summary>
    public class FrmTCDChipher : Form
    {
        /// <summary>
        /// Holds the only copy of the chosen path. Filename reads it back directly, so typed text
        /// counts the same as a browsed file.
        /// </summary>
        private readonly TextBox textBoxFileName = new TextBox();
        private readonly Button buttonSelectFile = new Button();
        private readonly Button btnImport = new Button();
        private readonly Button btnCancel = new Button();

        public FrmTCDChipher()
        {
            Text = "Загрузка данных ТСД Chipher";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 80);

            var label = new Label { Text = "Файл данных:", Location = new System.Drawing.Point(10, 14), AutoSize = true };
            textBoxFileName.Name = "textBoxFileName";
            textBoxFileName.SetBounds(100, 10, 270, 20);
            buttonSelectFile.Text = "...";
            buttonSelectFile.SetBounds(375, 9, 35, 22);
            buttonSelectFile.Click += buttonSelectFile_Click;
            btnImport.Text = "Импорт";
            btnImport.SetBounds(254, 45, 75, 23);
            // btnImport has no DialogResult, so btnImport_Click alone decides whether the dialog
            // may close.
            btnImport.Click += btnImport_Click;
            btnCancel.Text = "Отмена";
            btnCancel.SetBounds(335, 45, 75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { label, textBoxFileName, buttonSelectFile, btnImport, btnCancel });
            AcceptButton = btnImport;
            CancelButton = btnCancel;
        }

        /// <summary>Выбранный файл данных.</summary>
        public string Filename
        {
            get { return textBoxFileName.Text; }
        }

        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                // Text and csv files are offered first. An all-files entry covers exports with
                // other extensions.
                dialog.Filter = "Текстовые файлы (*.txt;*.csv)|*.txt;*.csv|Все файлы (*.*)|*.*";
                // If the browser is cancelled, the current text is kept unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textBoxFileName.Text = dialog.FileName;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // File.Exists returns false for an empty or malformed path instead of throwing, so an
            // untouched text box also ends up in this warning.
            if (!File.Exists(Filename))
            {
                MessageBox.Show(this, "Файл данных не найден", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
