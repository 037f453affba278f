// Written for the build: the comment editor that the cash register's internet-order editor opens from
// its comment box; the editor reads Description after OK.
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Редактирование комментария.
    /// </summary>
    public class FrmEditDescription : Form
    {
        private readonly TextBox txtDescription;

        public FrmEditDescription()
        {
            Text = "Комментарий";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(424, 176);
            txtDescription = new TextBox { Location = new Point(12, 12), Size = new Size(400, 120), Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
            Button btnOk = new Button { Text = "OK", Location = new Point(256, 142), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Отмена", Location = new Point(337, 142), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { txtDescription, btnOk, btnCancel });
            CancelButton = btnCancel;
        }

        /// <summary>Текст комментария.</summary>
        public string Description
        {
            get { return txtDescription.Text; }
            set { txtDescription.Text = value; }
        }

        /// <summary>Открывает окно с текстом description.</summary>
        public DialogResult ShowDialog(string description)
        {
            Description = description;
            return ShowDialog();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+Enter подтверждает (Enter переводит строку).
            if (keyData == (Keys.Control | Keys.Return))
            {
                DialogResult = DialogResult.OK;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
