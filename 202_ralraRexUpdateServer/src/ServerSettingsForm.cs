/*
 * Edits three text settings of a shared UpdateServerConfig in a two-column table of captions and
 * text boxes. The boxes start from the config's current values. OK copies their text back into
 * that same object and Cancel leaves it untouched. The form checks none of the values and persists
 * nothing itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Настройки сервера (кнопка "Настройки" окна сервера): папка обновлений, строка подключения к БД
    /// и папка резервных копий БД - то, что сервер сохраняет из своих настроек (UpdateServerConfig.Write).
    /// По OK значения записываются в переданные настройки.
    /// </summary>
    public class ServerSettingsForm : Form
    {
        private readonly UpdateServerConfig _config;
        private readonly TextBox tbUpdatesDir;
        private readonly TextBox tbConnectionString;
        private readonly TextBox tbBackupDbDir;

        public ServerSettingsForm(UpdateServerConfig config)
        {
            _config = config;
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            // The caption column sizes to its widest label, and the text column takes all the
            // remaining width.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tbUpdatesDir = AddRow(table, 0, "Папка для обновлений", "tbUpdatesDir", config.UpdatesDir);
            tbConnectionString = AddRow(table, 1, "Строка подключения к БД", "tbConnectionString", config.ConnectionString);
            tbBackupDbDir = AddRow(table, 2, "Папка резервных копий БД", "tbBackupDbDir", config.BackupDbDir);

            var bOk = new Button { Text = "OK", Width = 80 };
            var bCancel = new Button { Text = "Отмена", Width = 80, DialogResult = DialogResult.Cancel };
            bOk.Click += bOk_Click;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.Add(bCancel);
            buttons.Controls.Add(bOk);
            // The table is added before the buttons, so the bottom-docked buttons are laid out
            // first and the filled table takes the rest.
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = bOk;
            CancelButton = bCancel;
            ClientSize = new Size(560, 130);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "Настройки";
        }

        /// <summary>
        /// Places the caption in column 0 and the box in column 1 of the given row, and returns the
        /// box, which the constructor keeps for reading back on OK.
        /// </summary>
        private static TextBox AddRow(TableLayoutPanel table, int row, string caption, string name, string value)
        {
            var textBox = new TextBox { Name = name, Dock = DockStyle.Fill, Text = value };
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(textBox, 1, row);
            return textBox;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            _config.UpdatesDir = tbUpdatesDir.Text;
            _config.ConnectionString = tbConnectionString.Text;
            _config.BackupDbDir = tbBackupDbDir.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
