/*
 * Modal dialog that asks for a new password twice and closes with OK only when both entries are
 * equal. The caller checks for DialogResult.OK after ShowDialog and then reads Password. The OK
 * button carries no DialogResult of its own, so the dialog stays open when the two entries differ.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.Security
{
    /// <summary>
    /// Ввод нового пароля дважды.
    /// </summary>
    internal class ChangePasswordForm : Form
    {
        private readonly TextBox textPassword = new TextBox();
        private readonly TextBox textConfirm = new TextBox();

        /// <summary>
        /// userText is only shown in the caption, after the fixed prefix.
        /// </summary>
        public ChangePasswordForm(string userText)
        {
            Text = "Изменение пароля: " + userText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 110);

            Controls.Add(new Label { Text = "Новый пароль", Location = new Point(12, 15), AutoSize = true });
            textPassword.SetBounds(130, 12, 175, 20);
            textPassword.UseSystemPasswordChar = true;
            Controls.Add(textPassword);
            Controls.Add(new Label { Text = "Подтверждение", Location = new Point(12, 45), AutoSize = true });
            textConfirm.SetBounds(130, 42, 175, 20);
            textConfirm.UseSystemPasswordChar = true;
            Controls.Add(textConfirm);

            Button ok = new Button { Text = "ОК" };
            ok.SetBounds(149, 75, 75, 25);
            // The result is set here rather than through the button's DialogResult property, so a
            // failed check can show the warning and leave the form open. The comparison is exact
            // string inequality, so two empty fields pass.
            ok.Click += (s, e) =>
            {
                if (textPassword.Text != textConfirm.Text)
                {
                    MessageBox.Show("Пароль и подтверждение не совпадают", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            // Cancel, and Escape through CancelButton, close the form with Cancel and skip the
            // check.
            Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(230, 75, 75, 25);
            Controls.Add(ok);
            Controls.Add(cancel);
            // Enter goes through the same match check as a click on OK.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Returns the first field untouched, with no trimming. It is only meaningful after the
        /// dialog closed with OK, when it equals the confirmation.
        /// </summary>
        public string Password
        {
            get { return textPassword.Text; }
        }
    }
}
