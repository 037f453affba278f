/*
 * Confirmation dialog for downloading the installer, with optional proxy settings. When the proxy
 * box is ticked, its four fields are enabled. On OK the host must be non-blank, and the host,
 * port, user and password are packed into a Tuple passed to the download callback. With the box
 * unticked the callback gets null. A successful callback closes the dialog with OK; an exception
 * is shown to the user and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.GarroNex.Client
{
    /// <summary>
    /// Подтверждение загрузки установщика GarroNex, при необходимости через прокси-сервер (адрес,
    /// порт, пользователь, пароль). Загрузку выполняет переданное действие; без прокси ему
    /// передаётся null.
    /// </summary>
    public class FormDownloadConfirmation : Form
    {
        /// <summary>
        /// The tuple holds the trimmed host, the port, the user and the password, in that order.
        /// User and password are passed untrimmed.
        /// </summary>
        private readonly Action<Tuple<string, int, string, string>> download;
        private readonly CheckBox chkProxy = new CheckBox();
        private readonly TextBox txtHost = new TextBox();
        private readonly NumericUpDown numPort = new NumericUpDown();
        private readonly TextBox txtUser = new TextBox();
        private readonly TextBox txtPassword = new TextBox();

        public FormDownloadConfirmation(Action<Tuple<string, int, string, string>> download)
        {
            if (download == null)
                throw new ArgumentNullException("download");
            this.download = download;

            Text = "Загрузка GarroNex";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(400, 190);

            chkProxy.Text = "Использовать прокси-сервер";
            chkProxy.SetBounds(12, 12, 300, 20);
            // Every toggle of the box re-enables or disables the proxy fields.
            chkProxy.CheckedChanged += (sender, e) => UpdateProxyControls();
            AddRow("Адрес:", txtHost, 40);
            // The port is limited to the valid TCP range of 1 to 65535 and starts at 3128.
            numPort.Minimum = 1;
            numPort.Maximum = 65535;
            numPort.Value = 3128;
            AddRow("Порт:", numPort, 66);
            AddRow("Пользователь:", txtUser, 92);
            txtPassword.UseSystemPasswordChar = true;
            AddRow("Пароль:", txtPassword, 118);

            var btnOk = new Button { Text = "Загрузить" };
            btnOk.SetBounds(232, 155, 75, 23);
            btnOk.Click += btnOk_Click;
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(313, 155, 75, 23);
            Controls.AddRange(new Control[] { chkProxy, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // The box starts unticked, so this call disables the proxy fields before the form is
            // first shown.
            UpdateProxyControls();
        }

        /// <summary>
        /// The caption sits at x 30 and 3 pixels below the editor so its text lines up with the
        /// editor at x 135. For y = 66 the label is placed at y 69.
        /// </summary>
        private void AddRow(string caption, Control editor, int y)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(30, y + 3), Size = new Size(100, 18) });
            editor.SetBounds(135, y, 253, 20);
            Controls.Add(editor);
        }

        private void UpdateProxyControls()
        {
            // The chained assignment gives all four fields the same enabled state as the box.
            txtHost.Enabled = numPort.Enabled = txtUser.Enabled = txtPassword.Enabled = chkProxy.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Tuple<string, int, string, string> proxy = null;
            if (chkProxy.Checked)
            {
                // A host made only of spaces counts as empty. The warning leaves the dialog open.
                if (txtHost.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "Укажите адрес прокси-сервера", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                proxy = Tuple.Create(txtHost.Text.Trim(), (int)numPort.Value, txtUser.Text, txtPassword.Text);
            }
            try
            {
                // The download runs synchronously on the UI thread, and the wait cursor is the
                // only feedback while it runs.
                Cursor = Cursors.WaitCursor;
                download(proxy);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Не удалось загрузить установку GarroNex:\r\n{0}", ex.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here leaves the dialog open so the user can change the proxy and
                // retry. The finally block still restores the cursor.
                return;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // This is reached only after the callback returns normally. Setting DialogResult on a
            // modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
