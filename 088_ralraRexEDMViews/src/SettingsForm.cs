using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.EDM.Common.Settings;
using ralraRex.EDM.Core.Infrastucture;
using ralraRex.EDM.Data.Interfaces;
using ralraRex.EDM.Data.Managers;
using ralraRex.MetaData.Client;

namespace ralraRex.EDM.Views
{
	/// <summary>
	/// Форма настроек
	/// </summary>
	public partial class SettingsForm : CommonEx.Base.ObjectController.BaseForm
	{
		/// <summary>
		/// Менеджер настроек
		/// </summary>
		private readonly SettingsManager settingsManager = new SettingsManager(
			new EnvironmentDataManager(null));

		/// <summary>
		/// Пользователь
		/// </summary>
		private readonly Guid userId = SecurityContextEx.USER_GUID;

		/// <summary>
		/// Конструктор
		/// </summary>
		public SettingsForm()
		{
			InitializeComponent();
			// This runs after InitializeComponent, once the base form's bPrev and bNext have been
			// laid out.
			DisableNextPrevButtons();
		}

		/// <summary>
		/// Обработка события загрузки формы
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void SettingsForm_Load(object sender, EventArgs e)
		{
			// Общие настройки Диадок
			diadocApiUrlTextBox.Text = settingsManager.DiadocSettings.ApiUrl;
			diadocClientIdTextBox.Text = settingsManager.DiadocSettings.ClientId;

			// UserSettings may be null. Only the entry for the current user is shown. When there
			// is none, the designer defaults stay in place.
			var diadocUserSettings = settingsManager.DiadocSettings.UserSettings != null ?
				settingsManager.DiadocSettings.UserSettings.FirstOrDefault(s => s.UserId == userId) : null;
			if (diadocUserSettings != null)
			{
				diadocPathToSignCertTextBox.Text = diadocUserSettings.PathToSignCert;
				// Both radio buttons are set explicitly so the stored choice replaces the designer
				// default of login/password. Checking one automatically unchecks the other. Each
				// change raises diadocAuthenticationRadioButton_CheckedChanged, which sets which
				// fields are enabled.
				diadocLoginPasswordAuthenticationRadioButton.Checked = !diadocUserSettings.IsUseСertificateAuthentication;
				diadocLoginTextBox.Text = diadocUserSettings.Login;
				diadocPasswordTextBox.Text = diadocUserSettings.Password;
				diadocCertificateAuthenticationRadioButton.Checked = diadocUserSettings.IsUseСertificateAuthentication;
				diadocPathToAuthCertTextBox.Text = diadocUserSettings.PathToAuthCert;
			}

			// Общие настройки СБИС
			sbisUrlTextBox.Text = settingsManager.SbisSettings.Url;
			// CheckedChanged fires only when the value actually changes. When the stored flag is
			// false, the designer's Enabled = false on the dependent fields stays correct.
			sbisUseExtendedLoggingCheckBox.Checked = settingsManager.SbisSettings.IsUseExtendedLogging;
			sbisExtendedLoggingPathTextBox.Text = settingsManager.SbisSettings.ExtendedLoggingPath;
			sbisUseProxyCheckBox.Checked = settingsManager.SbisSettings.IsUseProxy;
			sbisProxyAddressTextBox.Text = settingsManager.SbisSettings.ProxyAddress;
			sbisProxyLoginTextBox.Text = settingsManager.SbisSettings.ProxyLogin;
			sbisProxyPasswordTextBox.Text = settingsManager.SbisSettings.ProxyPassword;

			var sbisUserSettings = settingsManager.SbisSettings.UserSettings != null ? 
				settingsManager.SbisSettings.UserSettings.FirstOrDefault(s => s.UserId == userId) : null;
			if (sbisUserSettings != null)
			{
				sbisCertificateImprintToSignTextBox.Text = sbisUserSettings.SignCertImprint;
				sbisLoginPasswordAuthenticationRadioButton.Checked = !sbisUserSettings.IsUseСertificateAuthentication;
				sbisLoginTextBox.Text = sbisUserSettings.Login;
				sbisPasswordTextBox.Text = sbisUserSettings.Password;
				sbisCertificateAuthenticationRadioButton.Checked = sbisUserSettings.IsUseСertificateAuthentication;
				sbisCertificateImprintToAuthTextBox.Text = sbisUserSettings.AuthCertImprint;
			}

			// Общие настройки запуска
			temporaryFolderPathTextBox.Text = settingsManager.StartupSettings.TemporaryFolderPath;
			// The designer leaves this NumericUpDown at its default range of 0 to 100, and setting
			// Value outside that range throws. The maximum is raised to fit a longer stored
			// interval. A value like 90 seconds becomes 1.5.
			var syncIntervalMinutes = (decimal)settingsManager.StartupSettings.SyncInterval.TotalMinutes;
			syncIntervalNumericUpDown.Maximum = Math.Max(syncIntervalNumericUpDown.Maximum, syncIntervalMinutes);
			syncIntervalNumericUpDown.Value =
				syncIntervalMinutes;
			// The same default range of 0 to 100 applies to the number of days.
			numberOfDaysToSyncNumericUpDown.Value = 
				settingsManager.StartupSettings.NumberOfDaysToSync;
			autoSignWhenProcessingCheckBox.Checked = settingsManager.StartupSettings.IsAutoSignWhenProcessing;
			autoSendWhenProcessingCheckBox.Checked = settingsManager.StartupSettings.IsAutoSendWhenProcessing;
			sendWithoutStartingToWorkflow.Checked = settingsManager.StartupSettings.IsSendWithoutStartingToWorkflow;
			// This must be set before the proxy check box on the next lines. The proxy handler
			// reads this box, so setting the proxy box first would leave the proxy fields
			// disabled.
			useRemoteSigningCheckBox.Checked = settingsManager.StartupSettings.IsUseRemoteSigning;

			remoteSigningHostTextBox.Text = settingsManager.RemoteSigningSettings.Host;
			remoteSigningUseProxyCheckBox.Checked = settingsManager.RemoteSigningSettings.IsUseProxy;
			remoteSigningProxyHostTextBox.Text = settingsManager.RemoteSigningSettings.ProxyHost;
			// Minimum is the default 0, so a negative stored port throws. Maximum is int.MaxValue.
			remoteSigningProxyPortNumericUpDown.Value = settingsManager.RemoteSigningSettings.ProxyPort;
			remoteSigningProxyUserTextBox.Text = settingsManager.RemoteSigningSettings.ProxyUser;
			remoteSigningProxyUserPasswordTextBox.Text = settingsManager.RemoteSigningSettings.ProxyUserPassword;
		}

		/// <summary>
		/// Сохранение
		/// </summary>
		/// <returns>True, если сохранение удалось, иначе - False</returns>
		protected override bool Save()
		{
			// Сохраняем общие настройки Диадок
			var diadocSettings = new DiadocSettings
			{
				ApiUrl = diadocApiUrlTextBox.Text,
				ClientId = diadocClientIdTextBox.Text,
				UserSettings = settingsManager.DiadocSettings.UserSettings ?? new List<DiadocUserSettings>()
			};

			// The list is the one taken from the manager, or a new one when that was null. Entries
			// of other users are carried over unchanged, and only the current user's entry is
			// edited.
			var diadocUserSettings = diadocSettings.UserSettings.FirstOrDefault(s => s.UserId == userId);
			if (diadocUserSettings != null)
			{
				SetDiadocUserSettings(diadocUserSettings);
			}
			else
			{
				// A new entry is created only when the user has none, so this form never adds a
				// second entry for the same user.
				diadocUserSettings = new DiadocUserSettings(userId);
				SetDiadocUserSettings(diadocUserSettings);
				diadocSettings.UserSettings.Add(diadocUserSettings);
			}

			settingsManager.SetSettings(diadocSettings);

			// Сохраняем общие настройки СБИС
			var sbisSettings = new SbisSettings
			{
				Url = sbisUrlTextBox.Text,
				IsUseExtendedLogging = sbisUseExtendedLoggingCheckBox.Checked,
				ExtendedLoggingPath = sbisExtendedLoggingPathTextBox.Text,
				IsUseProxy = sbisUseProxyCheckBox.Checked,
				ProxyAddress = sbisProxyAddressTextBox.Text,
				ProxyLogin = sbisProxyLoginTextBox.Text,
				ProxyPassword = sbisProxyPasswordTextBox.Text,
				UserSettings = settingsManager.SbisSettings.UserSettings ?? new List<SbisUserSettings>()
			};

			var sbisUserSettings = sbisSettings.UserSettings.FirstOrDefault(s => s.UserId == userId);
			if (sbisUserSettings != null)
			{
				SetSbisUserSettings(sbisUserSettings);
			}
			else
			{
				sbisUserSettings = new SbisUserSettings(userId);
				SetSbisUserSettings(sbisUserSettings);
				sbisSettings.UserSettings.Add(sbisUserSettings);
			}

			settingsManager.SetSettings(sbisSettings);

			// Сохраняем общие настройки запуска
			var startupSettings = new StartupSettings
			{
				TemporaryFolderPath = temporaryFolderPathTextBox.Text,
				SyncInterval = TimeSpan.FromMinutes((double)syncIntervalNumericUpDown.Value),
				NumberOfDaysToSync = (int)numberOfDaysToSyncNumericUpDown.Value,
				IsAutoSignWhenProcessing = autoSignWhenProcessingCheckBox.Checked,
				IsAutoSendWhenProcessing = autoSendWhenProcessingCheckBox.Checked,
				IsSendWithoutStartingToWorkflow = sendWithoutStartingToWorkflow.Checked,
				IsUseRemoteSigning = useRemoteSigningCheckBox.Checked
			};

			settingsManager.SetSettings(startupSettings);

			var remoteSigningSettings = new EdmApiClientSettings
			{
				Host = remoteSigningHostTextBox.Text,
				IsUseProxy = remoteSigningUseProxyCheckBox.Checked,
				ProxyHost = remoteSigningProxyHostTextBox.Text,
				ProxyPort = (int)remoteSigningProxyPortNumericUpDown.Value,
				ProxyUser = remoteSigningProxyUserTextBox.Text,
				ProxyUserPassword = remoteSigningProxyUserPasswordTextBox.Text
			};

			settingsManager.SetSettings(remoteSigningSettings);

			return true;
		}

		/// <summary>
		/// Обработчик события клика на кнопку "Применить"
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		protected override void bSave_Click(object sender, EventArgs e)
		{
			// The result of Save is ignored here, and the form stays open.
			Save();
		}

		/// <summary>
		/// Установка настроек пользователя Диадок
		/// </summary>
		/// <param name="diadocUserSettings">Настройки пользователя Диадок</param>
		private void SetDiadocUserSettings(DiadocUserSettings diadocUserSettings)
		{
			diadocUserSettings.PathToSignCert = diadocPathToSignCertTextBox.Text;
			diadocUserSettings.Login = diadocLoginTextBox.Text;
			diadocUserSettings.Password = diadocPasswordTextBox.Text;
			// Only the certificate option is stored. Login/password is its negation when loading.
			diadocUserSettings.IsUseСertificateAuthentication = diadocCertificateAuthenticationRadioButton.Checked;
			diadocUserSettings.PathToAuthCert = diadocPathToAuthCertTextBox.Text;
		}

		/// <summary>
		/// Установка настроек пользователя СБИС
		/// </summary>
		/// <param name="sbisUserSettings">Настройки пользователя СБИС</param>
		private void SetSbisUserSettings(SbisUserSettings sbisUserSettings)
		{
			sbisUserSettings.SignCertImprint = sbisCertificateImprintToSignTextBox.Text;
			sbisUserSettings.Login = sbisLoginTextBox.Text;
			sbisUserSettings.Password = sbisPasswordTextBox.Text;
			sbisUserSettings.IsUseСertificateAuthentication = sbisCertificateAuthenticationRadioButton.Checked;
			sbisUserSettings.AuthCertImprint = sbisCertificateImprintToAuthTextBox.Text;
		}

		/// <summary>
		/// Получение пути к выбранному каталогу
		/// </summary>
		/// <returns>Путь к выбранному каталогу</returns>
		private string GetSelectedPath()
		{
			// Cancelling the dialog returns null. Callers then leave the text box unchanged.
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK) 
				return null;

			return folderBrowserDialog.SelectedPath;
		}

		/// <summary>
		/// Получение пути к выбранному файлу
		/// </summary>
		/// <returns>Путь к выбранному файлу</returns>
		private string GetFilePath()
		{
			if (openFileDialog.ShowDialog() != DialogResult.OK) 
				return null;

			return openFileDialog.FileName;
		}

		/// <summary>
		/// Обработчик события клика на кнопку выбора пути к каталогу для расширенного логирования
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void sbisExtendedLoggingPathChoiceButton_Click(object sender, EventArgs e)
		{
			var path = GetSelectedPath();
			// The path box is read-only, so this dialog is the only way to change it.
			if (!string.IsNullOrWhiteSpace(path))
				sbisExtendedLoggingPathTextBox.Text = path;
		}

		/// <summary>
		/// Обработчик события клика на кнопку выбора пути к файлу с данными сертификата для подписи
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void diadocPathToSignCertChoiceButton_Click(object sender, EventArgs e)
		{
			var path = GetFilePath();
			if (!string.IsNullOrWhiteSpace(path))
				diadocPathToSignCertTextBox.Text = path;
		}

		/// <summary>
		/// Обработчик события клика на кнопку выбора пути к файлу с данными сертификата для аутентификации
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void diadocPathToAuthCertChoiceButton_Click(object sender, EventArgs e)
		{
			var path = GetFilePath();
			if (!string.IsNullOrWhiteSpace(path))
				diadocPathToAuthCertTextBox.Text = path;
		}

		/// <summary>
		/// Обработчик события изменения состояния чекбокса "Использовать расширенное логирование"
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void sbisUseExtendedLoggingCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			var enabled = sbisUseExtendedLoggingCheckBox.Checked;

			sbisExtendedLoggingPathChoiceButton.Enabled = enabled;
			sbisExtendedLoggingPathTextBox.Enabled = enabled;
		}

		/// <summary>
		/// Обработчик события изменения состояния чекбокса "Использовать прокси-сервер"
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void sbisUseProxyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			var enabled = sbisUseProxyCheckBox.Checked;

			sbisProxyAddressTextBox.Enabled = enabled;
			sbisProxyLoginTextBox.Enabled = enabled;
			sbisProxyPasswordTextBox.Enabled = enabled;
		}

		/// <summary>
		/// Обработчик события изменения состояния радиокнопок "Аутентификация по логину/паролю" и "Аутентификация по сертификату" в группе настроек СБИС
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void sbisAuthenticationRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// This handler is wired to both radio buttons, so one switch runs it twice. Both runs
			// read the two buttons and give the same result.
			sbisLoginTextBox.Enabled = sbisLoginPasswordAuthenticationRadioButton.Checked;
			sbisPasswordTextBox.Enabled = sbisLoginPasswordAuthenticationRadioButton.Checked;
			sbisCertificateImprintToAuthTextBox.Enabled = sbisCertificateAuthenticationRadioButton.Checked;
		}

		/// <summary>
		/// Обработчик события изменения состояния радиокнопок "Аутентификация по логину/паролю" и "Аутентификация по сертификату" в группе настроек Диадок
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void diadocAuthenticationRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			diadocLoginTextBox.Enabled = diadocLoginPasswordAuthenticationRadioButton.Checked;
			diadocPasswordTextBox.Enabled = diadocLoginPasswordAuthenticationRadioButton.Checked;
			diadocPathToAuthCertTextBox.Enabled = diadocCertificateAuthenticationRadioButton.Checked;
			diadocPathToAuthCertChoiceButton.Enabled = diadocCertificateAuthenticationRadioButton.Checked;
		}

		/// <summary>
		/// Обработчик события клика на кнопку выбора пути к каталогу временных файлов
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void temporaryFolderPathButton_Click(object sender, EventArgs e)
		{
			var path = GetSelectedPath();
			if (!string.IsNullOrWhiteSpace(path))
				temporaryFolderPathTextBox.Text = path;
		}

		/// <summary>
		/// Обработчик события изменения состояния чекбокса "Использовать прокси-сервер"
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void remoteSigningUseProxyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The proxy fields are enabled only when both boxes are checked. Turning remote
			// signing off grays them out while the proxy box keeps its check.
			var enabled = useRemoteSigningCheckBox.Checked && remoteSigningUseProxyCheckBox.Checked;

			remoteSigningProxyHostTextBox.Enabled = enabled;
			remoteSigningProxyPortNumericUpDown.Enabled = enabled;
			remoteSigningProxyUserTextBox.Enabled = enabled;
			remoteSigningProxyUserPasswordTextBox.Enabled = enabled;
		}

		/// <summary>
		/// Обработчик события изменения состояния чекбокса "Использовать удаленное подписание"
		/// </summary>
		/// <param name="sender">Объект-источник события</param>
		/// <param name="e">Аргументы события</param>
		private void useRemoteSigningCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			var enabled = useRemoteSigningCheckBox.Checked;

			remoteSigningHostTextBox.Enabled = enabled;
			remoteSigningUseProxyCheckBox.Enabled = enabled;
			// Disabling the proxy box does not change its Checked value, so its own handler would
			// not run. The handler is called here so the proxy fields follow the remote signing
			// state.
			remoteSigningUseProxyCheckBox_CheckedChanged(sender, e);
		}
	}
}
