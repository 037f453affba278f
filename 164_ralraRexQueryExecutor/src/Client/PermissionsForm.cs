/*
 * Wraps QueryLogModePermissionsUserControl in a dialog, with a note label above it and OK and
 * Cancel below it. Source and Note pass straight through to the control and the label. Both
 * buttons close the form through their DialogResult, and Enter and Escape map to them. The form
 * does nothing else on either button, so the caller checks the dialog result before using Source.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.QueryExecutor.BusinessObject;

namespace ralraRex.QueryExecutor.Client
{
    /// <summary>
    /// Права ролей на отчёт: над списком ролей - пояснение (класс и отчёт), ниже - "ОК"/"Отмена".
    /// Source - роли с правами; после "ОК" в них отмечены выбранные права.
    /// </summary>
    public class PermissionsForm : Form
    {
        private readonly Label labelNote = new Label { Dock = DockStyle.Top, Height = 48, Padding = new Padding(4) };
        private readonly QueryLogModePermissionsUserControl permissions = new QueryLogModePermissionsUserControl { Dock = DockStyle.Fill };
        private readonly Panel panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
        private readonly Button buttonOk = new Button { Text = "ОК", DialogResult = DialogResult.OK, Location = new Point(8, 6) };
        private readonly Button buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(90, 6) };

        public PermissionsForm()
        {
            Text = "Права на отчет";
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            panelButtons.Controls.AddRange(new Control[] { buttonOk, buttonCancel });
            // Docked controls are laid out starting from the last one added: the button panel
            // takes the bottom, the note takes the top, and the permissions control fills what
            // remains.
            Controls.Add(permissions);
            Controls.Add(labelNote);
            Controls.Add(panelButtons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        public IList<Role> Source
        {
            get { return permissions.Source; }
            set { permissions.Source = value; }
        }

        public string Note
        {
            get { return labelNote.Text; }
            set { labelNote.Text = value; }
        }
    }
}
