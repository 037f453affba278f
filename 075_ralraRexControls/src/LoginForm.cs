/*
 * Modal sign-in dialog asking for a user name and a masked password. Enter closes it with OK
 * through AcceptButton and Escape closes it with Cancel, after which the caller reads UserName and
 * Password.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Controls
{
    /// <summary>
    /// Форма входа (LoginDelegate): пользователь и пароль.
    /// </summary>
    public class LoginForm : Form
    {
        private readonly TextBox textUser = new TextBox();
        private readonly TextBox textPassword = new TextBox();

        public LoginForm()
        {
            Text = "Вход в программу";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 110);

            Controls.Add(new Label { Text = "Пользователь", Location = new Point(12, 15), AutoSize = true });
            textUser.SetBounds(110, 12, 195, 20);
            Controls.Add(textUser);
            Controls.Add(new Label { Text = "Пароль", Location = new Point(12, 45), AutoSize = true });
            textPassword.SetBounds(110, 42, 195, 20);
            // The system password character hides the typed text on screen; the Password property
            // still returns it as plain text.
            textPassword.UseSystemPasswordChar = true;
            Controls.Add(textPassword);

            Button ok = new Button { Text = "Вход", DialogResult = DialogResult.OK };
            ok.SetBounds(149, 75, 75, 25);
            Button cancel = new Button { Text = "Выход", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(230, 75, 75, 25);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Both properties return the raw text, untrimmed and possibly empty; checking them is up
        /// to the caller.
        /// </summary>
        public string UserName
        {
            get { return textUser.Text; }
        }

        public string Password
        {
            get { return textPassword.Text; }
        }
    }
}
