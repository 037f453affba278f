/*
 * Lets the user choose a signing certificate. The constructor lists the current user's personal
 * certificates with owner, issuer, expiry date and thumbprint, and preselects the one whose
 * thumbprint matches the configured GTINKzCert value. On OK the chosen thumbprint is written to
 * the program's configuration file, and the appSettings section is reloaded before the form closes
 * with OK.
 */
using System;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Presentations.UkepPresentation
{
    /// <summary>
    /// Выбор УКЭП - сертификата подписи документов ГИС "Маркировка" из личного хранилища текущего
    /// пользователя. Отпечаток выбранного сертификата записывается в настройку GTINKzCert
    /// файла конфигурации программы.
    /// </summary>
    public class GTINUkepForm : Form
    {
        private readonly ListView _list;

        public GTINUkepForm()
        {
            _list = new ListView
            {
                Dock = DockStyle.Fill,
                FullRowSelect = true,
                HideSelection = false,
                MultiSelect = false,
                View = View.Details,
                Name = "listCertificates"
            };
            _list.Columns.Add("Владелец", 220);
            _list.Columns.Add("Издатель", 180);
            _list.Columns.Add("Действителен до", 110);
            _list.Columns.Add("Отпечаток", 280);

            var panel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            var ok = new Button { Text = "OK", Width = 85, Top = 8, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var cancel = new Button { Text = "Отмена", Width = 85, Top = 8, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            panel.Controls.Add(ok);
            panel.Controls.Add(cancel);
            // These positions are inside the bottom panel; the right anchor keeps the buttons at
            // its right edge when the form is resized.
            ok.Left = 590;
            cancel.Left = 680;
            ok.Click += OkClick;

            Controls.Add(_list);
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(780, 320);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Сертификат подписи (УКЭП) для ГИС \"Маркировка\"";
            Name = "GTINUkepForm";

            // Certificates are read once, when the form is created; later changes to the store
            // appear only in a new form.
            LoadCertificates();
        }

        private void LoadCertificates()
        {
            // Spaces are removed from the configured thumbprint so a value stored with spaces
            // still matches; a missing value becomes empty and selects nothing.
            string current = (Kz<GTINKzCert>.As ?? string.Empty).Replace(" ", string.Empty);
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                // Read-only access is enough because the store is only listed.
                store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 certificate in store.Certificates)
                {
                    var item = new ListViewItem(new[]
                    {
                        certificate.GetNameInfo(X509NameType.SimpleName, false),
                        certificate.GetNameInfo(X509NameType.SimpleName, true),
                        certificate.NotAfter.ToString("dd.MM.yyyy"),
                        certificate.Thumbprint
                    });
                    // The tag keeps the thumbprint for OkClick, apart from the column text.
                    item.Tag = certificate.Thumbprint;
                    item.Selected = string.Equals(certificate.Thumbprint, current, StringComparison.OrdinalIgnoreCase);
                    _list.Items.Add(item);
                }
            }
            finally
            {
                // The store is closed even if listing throws.
                store.Close();
            }
        }

        private void OkClick(object sender, EventArgs e)
        {
            if (_list.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Выберите сертификат", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // ConfigurationUserLevel.None opens the executable's own configuration file, not a
            // per-user file.
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var settings = configuration.AppSettings.Settings;
            string thumbprint = (string)_list.SelectedItems[0].Tag;
            // The key is added when missing; otherwise its value is replaced.
            if (settings[nameof(GTINKzCert)] == null)
                settings.Add(nameof(GTINKzCert), thumbprint);
            else
                settings[nameof(GTINKzCert)].Value = thumbprint;
            // Modified saves only the settings that changed.
            configuration.Save(ConfigurationSaveMode.Modified);
            // Refreshing drops the cached appSettings section, so later reads through
            // ConfigurationManager in this process see the new thumbprint.
            ConfigurationManager.RefreshSection("appSettings");

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
