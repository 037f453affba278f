/*
 * Edits the server, port, login and password of one disposal registrator. The caller assigns
 * RegistratorOfDisposal before showing the dialog, which both keeps the object and fills the
 * editors. OK copies the editors back into that same object and saves it through
 * REGISTRATOR_OF_DISPOSAL_BL. The dialog returns an OK result only when the save finishes without
 * an exception.
 */
using System;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;

namespace ralraRex.Registrator.Client
{
    /// <summary>
    /// Диалог настроек регистратора выбытия (РВ): адрес, порт и учётные данные.
    /// По "ОК" переносит значения в объект и сохраняет его (новый или изменённый).
    /// Written for this part: the add and edit actions open it; the original form is missing.
    /// </summary>
    public class RegistratorOfDisposalForm : Form
    {
        private readonly TextBox tbServer = new TextBox();
        private readonly NumericUpDown nudPort = new NumericUpDown();
        private readonly TextBox tbLogin = new TextBox();
        private readonly TextBox tbPassword = new TextBox();
        /// <summary>
        /// The object is changed in place, so the caller's instance holds the typed values even
        /// when the save afterwards throws.
        /// </summary>
        private REGISTRATOR_OF_DISPOSAL registratorOfDisposal;

        public RegistratorOfDisposalForm()
        {
            Text = "Настройки РВ: Добавить";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(320, 160);
            nudPort.Maximum = 65535;
            tbPassword.UseSystemPasswordChar = true;

            AddRow("Сервер", tbServer, 0);
            AddRow("Порт", nudPort, 1);
            AddRow("Логин", tbLogin, 2);
            AddRow("Пароль", tbPassword, 3);

            Button btnOk = new Button { Text = "ОК", Left = 150, Top = 125, Width = 75 };
            Button btnCancel = new Button { Text = "Отмена", Left = 235, Top = 125, Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Редактируемый РВ; поля диалога заполняются из него.
        /// </summary>
        public REGISTRATOR_OF_DISPOSAL RegistratorOfDisposal
        {
            get { return registratorOfDisposal; }
            set
            {
                registratorOfDisposal = value;
                tbServer.Text = value.SERVER;
                // The port is clamped before assignment because NumericUpDown rejects values
                // outside Minimum and Maximum. A stored 70000 shows as 65535, and -1 shows as 0.
                nudPort.Value = Math.Max(nudPort.Minimum, Math.Min(nudPort.Maximum, value.PORT));
                tbLogin.Text = value.LOGIN;
                tbPassword.Text = value.PASSWORD;
            }
        }

        private void AddRow(string caption, Control editor, int index)
        {
            // Rows are 28 pixels apart, at tops 10, 38, 66 and 94, which leaves room for the
            // buttons at 125. Labels sit 3 pixels lower so they line up with the editor text.
            int top = 10 + index * 28;
            Controls.Add(new Label { Text = caption, Left = 10, Top = top + 3, Width = 80 });
            editor.Left = 100;
            editor.Top = top;
            editor.Width = 210;
            Controls.Add(editor);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                registratorOfDisposal.SERVER = tbServer.Text.Trim();
                registratorOfDisposal.PORT = (int)nudPort.Value;
                registratorOfDisposal.LOGIN = tbLogin.Text.Trim();
                // The password is stored exactly as typed, without trimming.
                registratorOfDisposal.PASSWORD = tbPassword.Text;
                new REGISTRATOR_OF_DISPOSAL_BL().SaveServer(registratorOfDisposal);
                // This line closes the dialog. An exception from any step above skips it.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The dialog stays open so the user can correct the values.
                Logger.Exception(ex);
            }
        }
    }
}
