/*
 * Edits the update server and proxy values held in an IDownloadManagerCachedSettings cache, with
 * one labelled editor per value. The Load event fills the editors from the cache. Save copies
 * every editor back and calls SaveSettings. The closing handler calls ResetSettings unless _saved
 * shows that a save completed, so the order is: write the values, save, set the flag, then close.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Communication;
using ralraRex.DownloadManager.Common;

namespace ralraRex.DownloadManager
{
    /// <summary>
    /// Настройки менеджера загрузок: the update server and the proxy. The values are edited in the
    /// settings' cache: "Сохранить" writes them (SaveSettings), "Отмена" and closing drop them
    /// (ResetSettings).
    /// </summary>
    public class SettingsForm : Form
    {
        private readonly IDownloadManagerCachedSettings _settings;
        private readonly TextBox _txtUpdateHost = new TextBox();
        private readonly NumericUpDown _numUpdatePort = new NumericUpDown { Maximum = 65535 };
        private readonly ComboBox _cmbProxyType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _txtProxyHost = new TextBox();
        private readonly NumericUpDown _numProxyPort = new NumericUpDown { Maximum = 65535 };
        private readonly TextBox _txtProxyUser = new TextBox();
        private readonly TextBox _txtProxyPass = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox _txtExcludeForUrls = new TextBox();
        /// <summary>
        /// Set only after SaveSettings returns without throwing. OnFormClosed reads it to decide
        /// whether to discard the cached edits.
        /// </summary>
        private bool _saved;

        public SettingsForm(IDownloadManagerCachedSettings settings)
        {
            _settings = settings;

            Text = "Менеджер загрузок: настройки";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            ClientSize = new Size(420, 330);

            // One item a kind: NoProxy is None under the download manager's name.
            foreach (EProxyType type in Enum.GetValues(typeof(EProxyType)).Cast<EProxyType>().Distinct())
                _cmbProxyType.Items.Add(new ProxyTypeDescription(type));

            var row = 0;
            AddRow("Сервер обновлений:", _txtUpdateHost, ref row);
            AddRow("Порт:", _numUpdatePort, ref row);
            AddRow("Тип прокси:", _cmbProxyType, ref row);
            AddRow("Адрес прокси:", _txtProxyHost, ref row);
            AddRow("Порт прокси:", _numProxyPort, ref row);
            AddRow("Пользователь:", _txtProxyUser, ref row);
            AddRow("Пароль:", _txtProxyPass, ref row);
            AddRow("Без прокси для:", _txtExcludeForUrls, ref row);

            var btnFindProxy = new Button { Text = "Найти прокси", Bounds = new Rectangle(10, 290, 120, 27) };
            btnFindProxy.Click += OnFindProxyClick;
            var btnSave = new Button { Text = "Сохранить", Bounds = new Rectangle(220, 290, 90, 27) };
            btnSave.Click += OnSaveClick;
            var btnCancel = new Button { Text = "Отмена", Bounds = new Rectangle(320, 290, 90, 27), DialogResult = DialogResult.Cancel };
            btnCancel.Click += (sender, e) => Close();
            Controls.AddRange(new Control[] { btnFindProxy, btnSave, btnCancel });
            AcceptButton = btnSave;
            CancelButton = btnCancel;

            // The editors are filled when the form loads, not in the constructor, so each showing
            // reads the cache as it is at that moment.
            Load += (sender, e) => LoadSettings();
            FormClosed += OnFormClosed;
        }

        private void AddRow(string caption, Control editor, ref int row)
        {
            // Rows are 34 pixels apart from a top of 12. Row 0 sits at 12 and row 7 at 250, so the
            // last editor ends at 273, above the buttons at 290.
            var top = 12 + row * 34;
            Controls.Add(new Label { Text = caption, Bounds = new Rectangle(10, top + 3, 140, 20) });
            editor.Bounds = new Rectangle(155, top, 255, 23);
            Controls.Add(editor);
            row++;
        }

        private void LoadSettings()
        {
            _txtUpdateHost.Text = _settings.UpdateHost;
            // The cached port is clamped into the editor's range, because assigning an
            // out-of-range Value throws. For example, -1 shows as 0.
            _numUpdatePort.Value = Math.Max(0, Math.Min(65535, _settings.UpdatePort));
            // ComboBox finds this item through Items.IndexOf, so a fresh ProxyTypeDescription
            // selects only if it compares equal to one added in the constructor.
            _cmbProxyType.SelectedItem = new ProxyTypeDescription(_settings.ProxyType);
            _txtProxyHost.Text = _settings.ProxyHost;
            _numProxyPort.Value = Math.Max(0, Math.Min(65535, _settings.ProxyPort));
            _txtProxyUser.Text = _settings.ProxyUser;
            _txtProxyPass.Text = _settings.ProxyPass;
            _txtExcludeForUrls.Text = _settings.ExcludeForUrls;
        }

        private void OnFindProxyClick(object sender, EventArgs e)
        {
            var proxy = _settings.FindProxy();
            // A null result means no system proxy was found. The editors are then left untouched.
            if (proxy == null)
            {
                MessageBox.Show(this, "Системный прокси не найден: соединение прямое.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A found proxy is always entered as HttpConnect, whatever type was selected before.
            _cmbProxyType.SelectedItem = new ProxyTypeDescription(EProxyType.HttpConnect);
            _txtProxyHost.Text = proxy.Host;
            _numProxyPort.Value = proxy.Port;
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            try
            {
                _settings.UpdateHost = _txtUpdateHost.Text;
                _settings.UpdatePort = (int) _numUpdatePort.Value;
                var proxyType = _cmbProxyType.SelectedItem as ProxyTypeDescription;
                // With no item selected, the cache keeps its previous proxy type.
                if (proxyType != null)
                    _settings.ProxyType = proxyType.ProxyType;
                _settings.ProxyHost = _txtProxyHost.Text;
                _settings.ProxyPort = (int) _numProxyPort.Value;
                _settings.ProxyUser = _txtProxyUser.Text;
                _settings.ProxyPass = _txtProxyPass.Text;
                _settings.ExcludeForUrls = _txtExcludeForUrls.Text;
                // If a setter or SaveSettings throws, the catch shows the message, _saved stays
                // false, and the form stays open for another try.
                _settings.SaveSettings();
                _saved = true;
                // _saved is set before Close, so OnFormClosed returns without resetting what was
                // just saved.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            if (_saved)
                return;
            try
            {
                // Closing for any other reason, including Cancel and the window's close box,
                // discards the edits made to the cache since it was last saved.
                _settings.ResetSettings();
            }
            catch (Exception)
            {
                // The service may be out of reach; the unsaved values are dropped with the form.
            }
        }
    }
}
