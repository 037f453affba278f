namespace ralraRex.EDM.Views
{
	partial class SettingsForm
	{
		/// <summary>
		/// Контейнер компонентов
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освобождение ресурсов
		/// </summary>
		/// <param name="disposing">True, если управляемые ресурсы должны быть освобождены</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this.autoSignWhenProcessingCheckBox = new System.Windows.Forms.CheckBox();
			this.syncIntervalLabel = new System.Windows.Forms.Label();
			this.numberOfDaysToSyncLabel = new System.Windows.Forms.Label();
			this.syncIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.numberOfDaysToSyncNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.operatorTabControl = new System.Windows.Forms.TabControl();
			this.diadocTabPage = new System.Windows.Forms.TabPage();
			this.diadocPathToSignCertChoiceButton = new System.Windows.Forms.Button();
			this.diadocPathToAuthCertChoiceButton = new System.Windows.Forms.Button();
			this.diadocPathToAuthCertTextBox = new System.Windows.Forms.TextBox();
			this.diadocPathToAuthCertLabel = new System.Windows.Forms.Label();
			this.diadocCertificateAuthenticationRadioButton = new System.Windows.Forms.RadioButton();
			this.diadocLoginPasswordAuthenticationRadioButton = new System.Windows.Forms.RadioButton();
			this.diadocPasswordLabel = new System.Windows.Forms.Label();
			this.diadocPasswordTextBox = new System.Windows.Forms.TextBox();
			this.diadocLoginTextBox = new System.Windows.Forms.TextBox();
			this.diadocPathToSignCertTextBox = new System.Windows.Forms.TextBox();
			this.diadocClientIdTextBox = new System.Windows.Forms.TextBox();
			this.diadocApiUrlTextBox = new System.Windows.Forms.TextBox();
			this.diadocLoginLabel = new System.Windows.Forms.Label();
			this.diadocPathToSignCertLabel = new System.Windows.Forms.Label();
			this.diadocClientIdLabel = new System.Windows.Forms.Label();
			this.diadocApiUrlLabel = new System.Windows.Forms.Label();
			this.sbisTabPage = new System.Windows.Forms.TabPage();
			this.sbisCertificateImprintToSignTextBox = new System.Windows.Forms.TextBox();
			this.sbisProxyAddressTextBox = new System.Windows.Forms.TextBox();
			this.sbisProxyAddressLabel = new System.Windows.Forms.Label();
			this.sbisProxyPasswordLabel = new System.Windows.Forms.Label();
			this.sbisProxyPasswordTextBox = new System.Windows.Forms.TextBox();
			this.sbisProxyLoginTextBox = new System.Windows.Forms.TextBox();
			this.sbisProxyLoginLabel = new System.Windows.Forms.Label();
			this.sbisUseProxyCheckBox = new System.Windows.Forms.CheckBox();
			this.sbisCertificateImprintToSignLabel = new System.Windows.Forms.Label();
			this.sbisCertificateImprintToAuthTextBox = new System.Windows.Forms.TextBox();
			this.sbisCertificateImprintToAuthLabel = new System.Windows.Forms.Label();
			this.sbisExtendedLoggingPathChoiceButton = new System.Windows.Forms.Button();
			this.sbisUseExtendedLoggingCheckBox = new System.Windows.Forms.CheckBox();
			this.sbisExtendedLoggingPathTextBox = new System.Windows.Forms.TextBox();
			this.sbisExtendedLoggingPathLabel = new System.Windows.Forms.Label();
			this.sbisCertificateAuthenticationRadioButton = new System.Windows.Forms.RadioButton();
			this.sbisLoginPasswordAuthenticationRadioButton = new System.Windows.Forms.RadioButton();
			this.sbisPasswordLabel = new System.Windows.Forms.Label();
			this.sbisPasswordTextBox = new System.Windows.Forms.TextBox();
			this.sbisLoginTextBox = new System.Windows.Forms.TextBox();
			this.sbisUrlTextBox = new System.Windows.Forms.TextBox();
			this.sbisLoginLabel = new System.Windows.Forms.Label();
			this.sbisUrlLabel = new System.Windows.Forms.Label();
			this.sendWithoutStartingToWorkflow = new System.Windows.Forms.CheckBox();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.temporaryFolderPathButton = new System.Windows.Forms.Button();
			this.temporaryFolderPathTextBox = new System.Windows.Forms.TextBox();
			this.temporaryFolderPathLabel = new System.Windows.Forms.Label();
			this.autoSendWhenProcessingCheckBox = new System.Windows.Forms.CheckBox();
			this.useRemoteSigningCheckBox = new System.Windows.Forms.CheckBox();
			this.remoteSigningHostTextBox = new System.Windows.Forms.TextBox();
			this.remoteSigningHostLabel = new System.Windows.Forms.Label();
			this.remoteSigningProxyHostTextBox = new System.Windows.Forms.TextBox();
			this.remoteSigningProxyHostLabel = new System.Windows.Forms.Label();
			this.remoteSigningProxyUserPasswordLabel = new System.Windows.Forms.Label();
			this.remoteSigningProxyUserPasswordTextBox = new System.Windows.Forms.TextBox();
			this.remoteSigningProxyUserTextBox = new System.Windows.Forms.TextBox();
			this.remoteSigningProxyUserLabel = new System.Windows.Forms.Label();
			this.remoteSigningProxyPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.remoteSigningProxyPortLabel = new System.Windows.Forms.Label();
			this.remoteSigningUseProxyCheckBox = new System.Windows.Forms.CheckBox();
			this.pBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.syncIntervalNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numberOfDaysToSyncNumericUpDown)).BeginInit();
			this.operatorTabControl.SuspendLayout();
			this.diadocTabPage.SuspendLayout();
			this.sbisTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.remoteSigningProxyPortNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point(631, 3);
			// 
			// bCancel
			// 
			this.bCancel.Location = new System.Drawing.Point(706, 3);
			// 
			// bSave
			// 
			this.bSave.Location = new System.Drawing.Point(556, 3);
			// 
			// pBottom
			// 
			this.pBottom.Location = new System.Drawing.Point(0, 772);
			this.pBottom.Size = new System.Drawing.Size(784, 29);
			// 
			// bPrev
			// 
			this.bPrev.Location = new System.Drawing.Point(388, 3);
			// 
			// bNext
			// 
			this.bNext.Location = new System.Drawing.Point(472, 3);
			// 
			// autoSignWhenProcessingCheckBox
			// 
			this.autoSignWhenProcessingCheckBox.AutoSize = true;
			this.autoSignWhenProcessingCheckBox.Location = new System.Drawing.Point(16, 549);
			this.autoSignWhenProcessingCheckBox.Name = "autoSignWhenProcessingCheckBox";
			this.autoSignWhenProcessingCheckBox.Size = new System.Drawing.Size(365, 17);
			this.autoSignWhenProcessingCheckBox.TabIndex = 0;
			this.autoSignWhenProcessingCheckBox.Text = "Автоматическая подпись приходных документов при их отработке";
			this.autoSignWhenProcessingCheckBox.UseVisualStyleBackColor = true;
			// 
			// syncIntervalLabel
			// 
			this.syncIntervalLabel.AutoSize = true;
			this.syncIntervalLabel.Location = new System.Drawing.Point(13, 451);
			this.syncIntervalLabel.Name = "syncIntervalLabel";
			this.syncIntervalLabel.Size = new System.Drawing.Size(175, 13);
			this.syncIntervalLabel.TabIndex = 1;
			this.syncIntervalLabel.Text = "Интервал синхронизации (минут)";
			// 
			// numberOfDaysToSyncLabel
			// 
			this.numberOfDaysToSyncLabel.AutoSize = true;
			this.numberOfDaysToSyncLabel.Location = new System.Drawing.Point(14, 477);
			this.numberOfDaysToSyncLabel.Name = "numberOfDaysToSyncLabel";
			this.numberOfDaysToSyncLabel.Size = new System.Drawing.Size(194, 13);
			this.numberOfDaysToSyncLabel.TabIndex = 2;
			this.numberOfDaysToSyncLabel.Text = "Количество дней для синхронизации";
			// 
			// syncIntervalNumericUpDown
			// 
			this.syncIntervalNumericUpDown.Location = new System.Drawing.Point(214, 449);
			this.syncIntervalNumericUpDown.Name = "syncIntervalNumericUpDown";
			this.syncIntervalNumericUpDown.Size = new System.Drawing.Size(119, 20);
			this.syncIntervalNumericUpDown.TabIndex = 3;
			// 
			// numberOfDaysToSyncNumericUpDown
			// 
			this.numberOfDaysToSyncNumericUpDown.Location = new System.Drawing.Point(214, 475);
			this.numberOfDaysToSyncNumericUpDown.Name = "numberOfDaysToSyncNumericUpDown";
			this.numberOfDaysToSyncNumericUpDown.Size = new System.Drawing.Size(119, 20);
			this.numberOfDaysToSyncNumericUpDown.TabIndex = 4;
			// 
			// operatorTabControl
			// 
			this.operatorTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.operatorTabControl.Controls.Add(this.diadocTabPage);
			this.operatorTabControl.Controls.Add(this.sbisTabPage);
			this.operatorTabControl.Location = new System.Drawing.Point(12, 12);
			this.operatorTabControl.Name = "operatorTabControl";
			this.operatorTabControl.SelectedIndex = 0;
			this.operatorTabControl.Size = new System.Drawing.Size(760, 391);
			this.operatorTabControl.TabIndex = 5;
			// 
			// diadocTabPage
			// 
			this.diadocTabPage.Controls.Add(this.diadocPathToSignCertChoiceButton);
			this.diadocTabPage.Controls.Add(this.diadocPathToAuthCertChoiceButton);
			this.diadocTabPage.Controls.Add(this.diadocPathToAuthCertTextBox);
			this.diadocTabPage.Controls.Add(this.diadocPathToAuthCertLabel);
			this.diadocTabPage.Controls.Add(this.diadocCertificateAuthenticationRadioButton);
			this.diadocTabPage.Controls.Add(this.diadocLoginPasswordAuthenticationRadioButton);
			this.diadocTabPage.Controls.Add(this.diadocPasswordLabel);
			this.diadocTabPage.Controls.Add(this.diadocPasswordTextBox);
			this.diadocTabPage.Controls.Add(this.diadocLoginTextBox);
			this.diadocTabPage.Controls.Add(this.diadocPathToSignCertTextBox);
			this.diadocTabPage.Controls.Add(this.diadocClientIdTextBox);
			this.diadocTabPage.Controls.Add(this.diadocApiUrlTextBox);
			this.diadocTabPage.Controls.Add(this.diadocLoginLabel);
			this.diadocTabPage.Controls.Add(this.diadocPathToSignCertLabel);
			this.diadocTabPage.Controls.Add(this.diadocClientIdLabel);
			this.diadocTabPage.Controls.Add(this.diadocApiUrlLabel);
			this.diadocTabPage.Location = new System.Drawing.Point(4, 22);
			this.diadocTabPage.Name = "diadocTabPage";
			this.diadocTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.diadocTabPage.Size = new System.Drawing.Size(752, 365);
			this.diadocTabPage.TabIndex = 0;
			this.diadocTabPage.Text = "Контур.Диадок";
			this.diadocTabPage.UseVisualStyleBackColor = true;
			// 
			// diadocPathToSignCertChoiceButton
			// 
			this.diadocPathToSignCertChoiceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.diadocPathToSignCertChoiceButton.Location = new System.Drawing.Point(671, 57);
			this.diadocPathToSignCertChoiceButton.Name = "diadocPathToSignCertChoiceButton";
			this.diadocPathToSignCertChoiceButton.Size = new System.Drawing.Size(75, 23);
			this.diadocPathToSignCertChoiceButton.TabIndex = 26;
			this.diadocPathToSignCertChoiceButton.Text = "Выбрать";
			this.diadocPathToSignCertChoiceButton.UseVisualStyleBackColor = true;
			this.diadocPathToSignCertChoiceButton.Click += new System.EventHandler(this.diadocPathToSignCertChoiceButton_Click);
			// 
			// diadocPathToAuthCertChoiceButton
			// 
			this.diadocPathToAuthCertChoiceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.diadocPathToAuthCertChoiceButton.Enabled = false;
			this.diadocPathToAuthCertChoiceButton.Location = new System.Drawing.Point(671, 187);
			this.diadocPathToAuthCertChoiceButton.Name = "diadocPathToAuthCertChoiceButton";
			this.diadocPathToAuthCertChoiceButton.Size = new System.Drawing.Size(75, 23);
			this.diadocPathToAuthCertChoiceButton.TabIndex = 25;
			this.diadocPathToAuthCertChoiceButton.Text = "Выбрать";
			this.diadocPathToAuthCertChoiceButton.UseVisualStyleBackColor = true;
			this.diadocPathToAuthCertChoiceButton.Click += new System.EventHandler(this.diadocPathToAuthCertChoiceButton_Click);
			// 
			// diadocPathToAuthCertTextBox
			// 
			this.diadocPathToAuthCertTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.diadocPathToAuthCertTextBox.Enabled = false;
			this.diadocPathToAuthCertTextBox.Location = new System.Drawing.Point(408, 189);
			this.diadocPathToAuthCertTextBox.Name = "diadocPathToAuthCertTextBox";
			this.diadocPathToAuthCertTextBox.ReadOnly = true;
			this.diadocPathToAuthCertTextBox.Size = new System.Drawing.Size(257, 20);
			this.diadocPathToAuthCertTextBox.TabIndex = 24;
			// 
			// diadocPathToAuthCertLabel
			// 
			this.diadocPathToAuthCertLabel.AutoSize = true;
			this.diadocPathToAuthCertLabel.Location = new System.Drawing.Point(6, 192);
			this.diadocPathToAuthCertLabel.Name = "diadocPathToAuthCertLabel";
			this.diadocPathToAuthCertLabel.Size = new System.Drawing.Size(315, 13);
			this.diadocPathToAuthCertLabel.TabIndex = 23;
			this.diadocPathToAuthCertLabel.Text = "Путь до файла с данными сертификата для аутентификации";
			// 
			// diadocCertificateAuthenticationRadioButton
			// 
			this.diadocCertificateAuthenticationRadioButton.AutoSize = true;
			this.diadocCertificateAuthenticationRadioButton.Location = new System.Drawing.Point(9, 166);
			this.diadocCertificateAuthenticationRadioButton.Name = "diadocCertificateAuthenticationRadioButton";
			this.diadocCertificateAuthenticationRadioButton.Size = new System.Drawing.Size(192, 17);
			this.diadocCertificateAuthenticationRadioButton.TabIndex = 22;
			this.diadocCertificateAuthenticationRadioButton.Text = "Аутентификация по сертификату";
			this.diadocCertificateAuthenticationRadioButton.UseVisualStyleBackColor = true;
			this.diadocCertificateAuthenticationRadioButton.CheckedChanged += new System.EventHandler(this.diadocAuthenticationRadioButton_CheckedChanged);
			// 
			// diadocLoginPasswordAuthenticationRadioButton
			// 
			this.diadocLoginPasswordAuthenticationRadioButton.AutoSize = true;
			this.diadocLoginPasswordAuthenticationRadioButton.Checked = true;
			this.diadocLoginPasswordAuthenticationRadioButton.Location = new System.Drawing.Point(9, 88);
			this.diadocLoginPasswordAuthenticationRadioButton.Name = "diadocLoginPasswordAuthenticationRadioButton";
			this.diadocLoginPasswordAuthenticationRadioButton.Size = new System.Drawing.Size(204, 17);
			this.diadocLoginPasswordAuthenticationRadioButton.TabIndex = 21;
			this.diadocLoginPasswordAuthenticationRadioButton.TabStop = true;
			this.diadocLoginPasswordAuthenticationRadioButton.Text = "Аутентификация по логину/паролю";
			this.diadocLoginPasswordAuthenticationRadioButton.UseVisualStyleBackColor = true;
			this.diadocLoginPasswordAuthenticationRadioButton.CheckedChanged += new System.EventHandler(this.diadocAuthenticationRadioButton_CheckedChanged);
			// 
			// diadocPasswordLabel
			// 
			this.diadocPasswordLabel.AutoSize = true;
			this.diadocPasswordLabel.Location = new System.Drawing.Point(6, 140);
			this.diadocPasswordLabel.Name = "diadocPasswordLabel";
			this.diadocPasswordLabel.Size = new System.Drawing.Size(45, 13);
			this.diadocPasswordLabel.TabIndex = 13;
			this.diadocPasswordLabel.Text = "Пароль";
			// 
			// diadocPasswordTextBox
			// 
			this.diadocPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.diadocPasswordTextBox.Location = new System.Drawing.Point(408, 137);
			this.diadocPasswordTextBox.Name = "diadocPasswordTextBox";
			this.diadocPasswordTextBox.Size = new System.Drawing.Size(338, 20);
			this.diadocPasswordTextBox.TabIndex = 12;
			this.diadocPasswordTextBox.UseSystemPasswordChar = true;
			// 
			// diadocLoginTextBox
			// 
			this.diadocLoginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.diadocLoginTextBox.Location = new System.Drawing.Point(408, 111);
			this.diadocLoginTextBox.Name = "diadocLoginTextBox";
			this.diadocLoginTextBox.Size = new System.Drawing.Size(338, 20);
			this.diadocLoginTextBox.TabIndex = 11;
			// 
			// diadocPathToSignCertTextBox
			// 
			this.diadocPathToSignCertTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.diadocPathToSignCertTextBox.Location = new System.Drawing.Point(408, 59);
			this.diadocPathToSignCertTextBox.Name = "diadocPathToSignCertTextBox";
			this.diadocPathToSignCertTextBox.ReadOnly = true;
			this.diadocPathToSignCertTextBox.Size = new System.Drawing.Size(257, 20);
			this.diadocPathToSignCertTextBox.TabIndex = 10;
			// 
			// diadocClientIdTextBox
			// 
			this.diadocClientIdTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.diadocClientIdTextBox.Location = new System.Drawing.Point(408, 33);
			this.diadocClientIdTextBox.Name = "diadocClientIdTextBox";
			this.diadocClientIdTextBox.Size = new System.Drawing.Size(338, 20);
			this.diadocClientIdTextBox.TabIndex = 7;
			// 
			// diadocApiUrlTextBox
			// 
			this.diadocApiUrlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.diadocApiUrlTextBox.Location = new System.Drawing.Point(408, 7);
			this.diadocApiUrlTextBox.Name = "diadocApiUrlTextBox";
			this.diadocApiUrlTextBox.ReadOnly = true;
			this.diadocApiUrlTextBox.Size = new System.Drawing.Size(338, 20);
			this.diadocApiUrlTextBox.TabIndex = 6;
			// 
			// diadocLoginLabel
			// 
			this.diadocLoginLabel.AutoSize = true;
			this.diadocLoginLabel.Location = new System.Drawing.Point(6, 114);
			this.diadocLoginLabel.Name = "diadocLoginLabel";
			this.diadocLoginLabel.Size = new System.Drawing.Size(38, 13);
			this.diadocLoginLabel.TabIndex = 5;
			this.diadocLoginLabel.Text = "Логин";
			// 
			// diadocPathToSignCertLabel
			// 
			this.diadocPathToSignCertLabel.AutoSize = true;
			this.diadocPathToSignCertLabel.Location = new System.Drawing.Point(6, 62);
			this.diadocPathToSignCertLabel.Name = "diadocPathToSignCertLabel";
			this.diadocPathToSignCertLabel.Size = new System.Drawing.Size(274, 13);
			this.diadocPathToSignCertLabel.TabIndex = 4;
			this.diadocPathToSignCertLabel.Text = "Путь до файла с данными сертификата для подписи";
			// 
			// diadocClientIdLabel
			// 
			this.diadocClientIdLabel.AutoSize = true;
			this.diadocClientIdLabel.Location = new System.Drawing.Point(6, 36);
			this.diadocClientIdLabel.Name = "diadocClientIdLabel";
			this.diadocClientIdLabel.Size = new System.Drawing.Size(131, 13);
			this.diadocClientIdLabel.TabIndex = 1;
			this.diadocClientIdLabel.Text = "Идентификатор клиента";
			// 
			// diadocApiUrlLabel
			// 
			this.diadocApiUrlLabel.AutoSize = true;
			this.diadocApiUrlLabel.Location = new System.Drawing.Point(6, 10);
			this.diadocApiUrlLabel.Name = "diadocApiUrlLabel";
			this.diadocApiUrlLabel.Size = new System.Drawing.Size(95, 13);
			this.diadocApiUrlLabel.TabIndex = 0;
			this.diadocApiUrlLabel.Text = "URL веб-сервиса";
			// 
			// sbisTabPage
			// 
			this.sbisTabPage.Controls.Add(this.sbisCertificateImprintToSignTextBox);
			this.sbisTabPage.Controls.Add(this.sbisProxyAddressTextBox);
			this.sbisTabPage.Controls.Add(this.sbisProxyAddressLabel);
			this.sbisTabPage.Controls.Add(this.sbisProxyPasswordLabel);
			this.sbisTabPage.Controls.Add(this.sbisProxyPasswordTextBox);
			this.sbisTabPage.Controls.Add(this.sbisProxyLoginTextBox);
			this.sbisTabPage.Controls.Add(this.sbisProxyLoginLabel);
			this.sbisTabPage.Controls.Add(this.sbisUseProxyCheckBox);
			this.sbisTabPage.Controls.Add(this.sbisCertificateImprintToSignLabel);
			this.sbisTabPage.Controls.Add(this.sbisCertificateImprintToAuthTextBox);
			this.sbisTabPage.Controls.Add(this.sbisCertificateImprintToAuthLabel);
			this.sbisTabPage.Controls.Add(this.sbisExtendedLoggingPathChoiceButton);
			this.sbisTabPage.Controls.Add(this.sbisUseExtendedLoggingCheckBox);
			this.sbisTabPage.Controls.Add(this.sbisExtendedLoggingPathTextBox);
			this.sbisTabPage.Controls.Add(this.sbisExtendedLoggingPathLabel);
			this.sbisTabPage.Controls.Add(this.sbisCertificateAuthenticationRadioButton);
			this.sbisTabPage.Controls.Add(this.sbisLoginPasswordAuthenticationRadioButton);
			this.sbisTabPage.Controls.Add(this.sbisPasswordLabel);
			this.sbisTabPage.Controls.Add(this.sbisPasswordTextBox);
			this.sbisTabPage.Controls.Add(this.sbisLoginTextBox);
			this.sbisTabPage.Controls.Add(this.sbisUrlTextBox);
			this.sbisTabPage.Controls.Add(this.sbisLoginLabel);
			this.sbisTabPage.Controls.Add(this.sbisUrlLabel);
			this.sbisTabPage.Location = new System.Drawing.Point(4, 22);
			this.sbisTabPage.Name = "sbisTabPage";
			this.sbisTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.sbisTabPage.Size = new System.Drawing.Size(752, 365);
			this.sbisTabPage.TabIndex = 1;
			this.sbisTabPage.Text = "СБИС";
			this.sbisTabPage.UseVisualStyleBackColor = true;
			// 
			// sbisCertificateImprintToSignTextBox
			// 
			this.sbisCertificateImprintToSignTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisCertificateImprintToSignTextBox.Location = new System.Drawing.Point(408, 31);
			this.sbisCertificateImprintToSignTextBox.Name = "sbisCertificateImprintToSignTextBox";
			this.sbisCertificateImprintToSignTextBox.Size = new System.Drawing.Size(338, 20);
			this.sbisCertificateImprintToSignTextBox.TabIndex = 39;
			// 
			// sbisProxyAddressTextBox
			// 
			this.sbisProxyAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisProxyAddressTextBox.Enabled = false;
			this.sbisProxyAddressTextBox.Location = new System.Drawing.Point(409, 265);
			this.sbisProxyAddressTextBox.Name = "sbisProxyAddressTextBox";
			this.sbisProxyAddressTextBox.Size = new System.Drawing.Size(338, 20);
			this.sbisProxyAddressTextBox.TabIndex = 38;
			// 
			// sbisProxyAddressLabel
			// 
			this.sbisProxyAddressLabel.AutoSize = true;
			this.sbisProxyAddressLabel.Location = new System.Drawing.Point(7, 268);
			this.sbisProxyAddressLabel.Name = "sbisProxyAddressLabel";
			this.sbisProxyAddressLabel.Size = new System.Drawing.Size(122, 13);
			this.sbisProxyAddressLabel.TabIndex = 37;
			this.sbisProxyAddressLabel.Text = "Адрес прокси-сервера";
			// 
			// sbisProxyPasswordLabel
			// 
			this.sbisProxyPasswordLabel.AutoSize = true;
			this.sbisProxyPasswordLabel.Location = new System.Drawing.Point(7, 320);
			this.sbisProxyPasswordLabel.Name = "sbisProxyPasswordLabel";
			this.sbisProxyPasswordLabel.Size = new System.Drawing.Size(129, 13);
			this.sbisProxyPasswordLabel.TabIndex = 36;
			this.sbisProxyPasswordLabel.Text = "Пароль прокси-сервера";
			// 
			// sbisProxyPasswordTextBox
			// 
			this.sbisProxyPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisProxyPasswordTextBox.Enabled = false;
			this.sbisProxyPasswordTextBox.Location = new System.Drawing.Point(409, 317);
			this.sbisProxyPasswordTextBox.Name = "sbisProxyPasswordTextBox";
			this.sbisProxyPasswordTextBox.Size = new System.Drawing.Size(338, 20);
			this.sbisProxyPasswordTextBox.TabIndex = 35;
			this.sbisProxyPasswordTextBox.UseSystemPasswordChar = true;
			// 
			// sbisProxyLoginTextBox
			// 
			this.sbisProxyLoginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisProxyLoginTextBox.Enabled = false;
			this.sbisProxyLoginTextBox.Location = new System.Drawing.Point(409, 291);
			this.sbisProxyLoginTextBox.Name = "sbisProxyLoginTextBox";
			this.sbisProxyLoginTextBox.Size = new System.Drawing.Size(338, 20);
			this.sbisProxyLoginTextBox.TabIndex = 34;
			// 
			// sbisProxyLoginLabel
			// 
			this.sbisProxyLoginLabel.AutoSize = true;
			this.sbisProxyLoginLabel.Location = new System.Drawing.Point(8, 294);
			this.sbisProxyLoginLabel.Name = "sbisProxyLoginLabel";
			this.sbisProxyLoginLabel.Size = new System.Drawing.Size(122, 13);
			this.sbisProxyLoginLabel.TabIndex = 33;
			this.sbisProxyLoginLabel.Text = "Логин прокси-сервера";
			// 
			// sbisUseProxyCheckBox
			// 
			this.sbisUseProxyCheckBox.AutoSize = true;
			this.sbisUseProxyCheckBox.Location = new System.Drawing.Point(9, 242);
			this.sbisUseProxyCheckBox.Name = "sbisUseProxyCheckBox";
			this.sbisUseProxyCheckBox.Size = new System.Drawing.Size(177, 17);
			this.sbisUseProxyCheckBox.TabIndex = 32;
			this.sbisUseProxyCheckBox.Text = "Использовать прокси-сервер";
			this.sbisUseProxyCheckBox.UseVisualStyleBackColor = true;
			this.sbisUseProxyCheckBox.CheckedChanged += new System.EventHandler(this.sbisUseProxyCheckBox_CheckedChanged);
			// 
			// sbisCertificateImprintToSignLabel
			// 
			this.sbisCertificateImprintToSignLabel.AutoSize = true;
			this.sbisCertificateImprintToSignLabel.Location = new System.Drawing.Point(6, 34);
			this.sbisCertificateImprintToSignLabel.Name = "sbisCertificateImprintToSignLabel";
			this.sbisCertificateImprintToSignLabel.Size = new System.Drawing.Size(195, 13);
			this.sbisCertificateImprintToSignLabel.TabIndex = 29;
			this.sbisCertificateImprintToSignLabel.Text = "Отпечаток сертификата для подписи";
			// 
			// sbisCertificateImprintToAuthTextBox
			// 
			this.sbisCertificateImprintToAuthTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisCertificateImprintToAuthTextBox.Enabled = false;
			this.sbisCertificateImprintToAuthTextBox.Location = new System.Drawing.Point(408, 165);
			this.sbisCertificateImprintToAuthTextBox.Name = "sbisCertificateImprintToAuthTextBox";
			this.sbisCertificateImprintToAuthTextBox.Size = new System.Drawing.Size(338, 20);
			this.sbisCertificateImprintToAuthTextBox.TabIndex = 28;
			// 
			// sbisCertificateImprintToAuthLabel
			// 
			this.sbisCertificateImprintToAuthLabel.AutoSize = true;
			this.sbisCertificateImprintToAuthLabel.Location = new System.Drawing.Point(7, 164);
			this.sbisCertificateImprintToAuthLabel.Name = "sbisCertificateImprintToAuthLabel";
			this.sbisCertificateImprintToAuthLabel.Size = new System.Drawing.Size(129, 13);
			this.sbisCertificateImprintToAuthLabel.TabIndex = 27;
			this.sbisCertificateImprintToAuthLabel.Text = "Отпечаток сертификата";
			// 
			// sbisExtendedLoggingPathChoiceButton
			// 
			this.sbisExtendedLoggingPathChoiceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.sbisExtendedLoggingPathChoiceButton.Enabled = false;
			this.sbisExtendedLoggingPathChoiceButton.Location = new System.Drawing.Point(671, 211);
			this.sbisExtendedLoggingPathChoiceButton.Name = "sbisExtendedLoggingPathChoiceButton";
			this.sbisExtendedLoggingPathChoiceButton.Size = new System.Drawing.Size(75, 23);
			this.sbisExtendedLoggingPathChoiceButton.TabIndex = 22;
			this.sbisExtendedLoggingPathChoiceButton.Text = "Выбрать";
			this.sbisExtendedLoggingPathChoiceButton.UseVisualStyleBackColor = true;
			this.sbisExtendedLoggingPathChoiceButton.Click += new System.EventHandler(this.sbisExtendedLoggingPathChoiceButton_Click);
			// 
			// sbisUseExtendedLoggingCheckBox
			// 
			this.sbisUseExtendedLoggingCheckBox.AutoSize = true;
			this.sbisUseExtendedLoggingCheckBox.Location = new System.Drawing.Point(9, 190);
			this.sbisUseExtendedLoggingCheckBox.Name = "sbisUseExtendedLoggingCheckBox";
			this.sbisUseExtendedLoggingCheckBox.Size = new System.Drawing.Size(238, 17);
			this.sbisUseExtendedLoggingCheckBox.TabIndex = 23;
			this.sbisUseExtendedLoggingCheckBox.Text = "Использовать расширенное логирование";
			this.sbisUseExtendedLoggingCheckBox.UseVisualStyleBackColor = true;
			this.sbisUseExtendedLoggingCheckBox.CheckedChanged += new System.EventHandler(this.sbisUseExtendedLoggingCheckBox_CheckedChanged);
			// 
			// sbisExtendedLoggingPathTextBox
			// 
			this.sbisExtendedLoggingPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisExtendedLoggingPathTextBox.Enabled = false;
			this.sbisExtendedLoggingPathTextBox.Location = new System.Drawing.Point(408, 213);
			this.sbisExtendedLoggingPathTextBox.Name = "sbisExtendedLoggingPathTextBox";
			this.sbisExtendedLoggingPathTextBox.ReadOnly = true;
			this.sbisExtendedLoggingPathTextBox.Size = new System.Drawing.Size(257, 20);
			this.sbisExtendedLoggingPathTextBox.TabIndex = 21;
			// 
			// sbisExtendedLoggingPathLabel
			// 
			this.sbisExtendedLoggingPathLabel.AutoSize = true;
			this.sbisExtendedLoggingPathLabel.Location = new System.Drawing.Point(9, 216);
			this.sbisExtendedLoggingPathLabel.Name = "sbisExtendedLoggingPathLabel";
			this.sbisExtendedLoggingPathLabel.Size = new System.Drawing.Size(196, 13);
			this.sbisExtendedLoggingPathLabel.TabIndex = 20;
			this.sbisExtendedLoggingPathLabel.Text = "Путь для расширенного логирования";
			// 
			// sbisCertificateAuthenticationRadioButton
			// 
			this.sbisCertificateAuthenticationRadioButton.AutoSize = true;
			this.sbisCertificateAuthenticationRadioButton.Location = new System.Drawing.Point(9, 138);
			this.sbisCertificateAuthenticationRadioButton.Name = "sbisCertificateAuthenticationRadioButton";
			this.sbisCertificateAuthenticationRadioButton.Size = new System.Drawing.Size(192, 17);
			this.sbisCertificateAuthenticationRadioButton.TabIndex = 26;
			this.sbisCertificateAuthenticationRadioButton.Text = "Аутентификация по сертификату";
			this.sbisCertificateAuthenticationRadioButton.UseVisualStyleBackColor = true;
			this.sbisCertificateAuthenticationRadioButton.CheckedChanged += new System.EventHandler(this.sbisAuthenticationRadioButton_CheckedChanged);
			// 
			// sbisLoginPasswordAuthenticationRadioButton
			// 
			this.sbisLoginPasswordAuthenticationRadioButton.AutoSize = true;
			this.sbisLoginPasswordAuthenticationRadioButton.Checked = true;
			this.sbisLoginPasswordAuthenticationRadioButton.Location = new System.Drawing.Point(9, 60);
			this.sbisLoginPasswordAuthenticationRadioButton.Name = "sbisLoginPasswordAuthenticationRadioButton";
			this.sbisLoginPasswordAuthenticationRadioButton.Size = new System.Drawing.Size(204, 17);
			this.sbisLoginPasswordAuthenticationRadioButton.TabIndex = 25;
			this.sbisLoginPasswordAuthenticationRadioButton.TabStop = true;
			this.sbisLoginPasswordAuthenticationRadioButton.Text = "Аутентификация по логину/паролю";
			this.sbisLoginPasswordAuthenticationRadioButton.UseVisualStyleBackColor = true;
			this.sbisLoginPasswordAuthenticationRadioButton.CheckedChanged += new System.EventHandler(this.sbisAuthenticationRadioButton_CheckedChanged);
			// 
			// sbisPasswordLabel
			// 
			this.sbisPasswordLabel.AutoSize = true;
			this.sbisPasswordLabel.Location = new System.Drawing.Point(6, 112);
			this.sbisPasswordLabel.Name = "sbisPasswordLabel";
			this.sbisPasswordLabel.Size = new System.Drawing.Size(45, 13);
			this.sbisPasswordLabel.TabIndex = 19;
			this.sbisPasswordLabel.Text = "Пароль";
			// 
			// sbisPasswordTextBox
			// 
			this.sbisPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisPasswordTextBox.Location = new System.Drawing.Point(408, 109);
			this.sbisPasswordTextBox.Name = "sbisPasswordTextBox";
			this.sbisPasswordTextBox.Size = new System.Drawing.Size(338, 20);
			this.sbisPasswordTextBox.TabIndex = 18;
			this.sbisPasswordTextBox.UseSystemPasswordChar = true;
			// 
			// sbisLoginTextBox
			// 
			this.sbisLoginTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisLoginTextBox.Location = new System.Drawing.Point(408, 83);
			this.sbisLoginTextBox.Name = "sbisLoginTextBox";
			this.sbisLoginTextBox.Size = new System.Drawing.Size(338, 20);
			this.sbisLoginTextBox.TabIndex = 17;
			// 
			// sbisUrlTextBox
			// 
			this.sbisUrlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.sbisUrlTextBox.Location = new System.Drawing.Point(408, 6);
			this.sbisUrlTextBox.Name = "sbisUrlTextBox";
			this.sbisUrlTextBox.ReadOnly = true;
			this.sbisUrlTextBox.Size = new System.Drawing.Size(338, 20);
			this.sbisUrlTextBox.TabIndex = 16;
			// 
			// sbisLoginLabel
			// 
			this.sbisLoginLabel.AutoSize = true;
			this.sbisLoginLabel.Location = new System.Drawing.Point(7, 86);
			this.sbisLoginLabel.Name = "sbisLoginLabel";
			this.sbisLoginLabel.Size = new System.Drawing.Size(38, 13);
			this.sbisLoginLabel.TabIndex = 15;
			this.sbisLoginLabel.Text = "Логин";
			// 
			// sbisUrlLabel
			// 
			this.sbisUrlLabel.AutoSize = true;
			this.sbisUrlLabel.Location = new System.Drawing.Point(6, 9);
			this.sbisUrlLabel.Name = "sbisUrlLabel";
			this.sbisUrlLabel.Size = new System.Drawing.Size(95, 13);
			this.sbisUrlLabel.TabIndex = 14;
			this.sbisUrlLabel.Text = "URL веб-сервиса";
			// 
			// sendWithoutStartingToWorkflow
			// 
			this.sendWithoutStartingToWorkflow.AutoSize = true;
			this.sendWithoutStartingToWorkflow.Location = new System.Drawing.Point(16, 525);
			this.sendWithoutStartingToWorkflow.Name = "sendWithoutStartingToWorkflow";
			this.sendWithoutStartingToWorkflow.Size = new System.Drawing.Size(410, 17);
			this.sendWithoutStartingToWorkflow.TabIndex = 40;
			this.sendWithoutStartingToWorkflow.Text = "Отключение автоматической подписи расходных документов при отправке";
			this.sendWithoutStartingToWorkflow.UseVisualStyleBackColor = true;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Certificate files (*.cer)|*.cer|All files (*.*)|*.*";
			// 
			// temporaryFolderPathButton
			// 
			this.temporaryFolderPathButton.Location = new System.Drawing.Point(478, 420);
			this.temporaryFolderPathButton.Name = "temporaryFolderPathButton";
			this.temporaryFolderPathButton.Size = new System.Drawing.Size(75, 23);
			this.temporaryFolderPathButton.TabIndex = 40;
			this.temporaryFolderPathButton.Text = "Выбрать";
			this.temporaryFolderPathButton.UseVisualStyleBackColor = true;
			this.temporaryFolderPathButton.Click += new System.EventHandler(this.temporaryFolderPathButton_Click);
			// 
			// temporaryFolderPathTextBox
			// 
			this.temporaryFolderPathTextBox.Enabled = false;
			this.temporaryFolderPathTextBox.Location = new System.Drawing.Point(215, 420);
			this.temporaryFolderPathTextBox.Name = "temporaryFolderPathTextBox";
			this.temporaryFolderPathTextBox.ReadOnly = true;
			this.temporaryFolderPathTextBox.Size = new System.Drawing.Size(257, 20);
			this.temporaryFolderPathTextBox.TabIndex = 39;
			// 
			// temporaryFolderPathLabel
			// 
			this.temporaryFolderPathLabel.AutoSize = true;
			this.temporaryFolderPathLabel.Location = new System.Drawing.Point(14, 425);
			this.temporaryFolderPathLabel.Name = "temporaryFolderPathLabel";
			this.temporaryFolderPathLabel.Size = new System.Drawing.Size(147, 13);
			this.temporaryFolderPathLabel.TabIndex = 41;
			this.temporaryFolderPathLabel.Text = "Путь до временных файлов";
			// 
			// autoSendWhenProcessingCheckBox
			// 
			this.autoSendWhenProcessingCheckBox.AutoSize = true;
			this.autoSendWhenProcessingCheckBox.Location = new System.Drawing.Point(16, 501);
			this.autoSendWhenProcessingCheckBox.Name = "autoSendWhenProcessingCheckBox";
			this.autoSendWhenProcessingCheckBox.Size = new System.Drawing.Size(370, 17);
			this.autoSendWhenProcessingCheckBox.TabIndex = 42;
			this.autoSendWhenProcessingCheckBox.Text = "Автоматическая отправка расходных документов при их отработке";
			this.autoSendWhenProcessingCheckBox.UseVisualStyleBackColor = true;
			// 
			// useRemoteSigningCheckBox
			// 
			this.useRemoteSigningCheckBox.AutoSize = true;
			this.useRemoteSigningCheckBox.Location = new System.Drawing.Point(16, 573);
			this.useRemoteSigningCheckBox.Name = "useRemoteSigningCheckBox";
			this.useRemoteSigningCheckBox.Size = new System.Drawing.Size(218, 17);
			this.useRemoteSigningCheckBox.TabIndex = 43;
			this.useRemoteSigningCheckBox.Text = "Использовать удаленное подписание";
			this.useRemoteSigningCheckBox.UseVisualStyleBackColor = true;
			this.useRemoteSigningCheckBox.CheckedChanged += new System.EventHandler(this.useRemoteSigningCheckBox_CheckedChanged);
			// 
			// remoteSigningHostTextBox
			// 
			this.remoteSigningHostTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.remoteSigningHostTextBox.Enabled = false;
			this.remoteSigningHostTextBox.Location = new System.Drawing.Point(215, 595);
			this.remoteSigningHostTextBox.Name = "remoteSigningHostTextBox";
			this.remoteSigningHostTextBox.Size = new System.Drawing.Size(338, 20);
			this.remoteSigningHostTextBox.TabIndex = 41;
			// 
			// remoteSigningHostLabel
			// 
			this.remoteSigningHostLabel.AutoSize = true;
			this.remoteSigningHostLabel.Location = new System.Drawing.Point(14, 599);
			this.remoteSigningHostLabel.Name = "remoteSigningHostLabel";
			this.remoteSigningHostLabel.Size = new System.Drawing.Size(95, 13);
			this.remoteSigningHostLabel.TabIndex = 40;
			this.remoteSigningHostLabel.Text = "URL веб-сервиса";
			// 
			// remoteSigningProxyHostTextBox
			// 
			this.remoteSigningProxyHostTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.remoteSigningProxyHostTextBox.Enabled = false;
			this.remoteSigningProxyHostTextBox.Location = new System.Drawing.Point(214, 648);
			this.remoteSigningProxyHostTextBox.Name = "remoteSigningProxyHostTextBox";
			this.remoteSigningProxyHostTextBox.Size = new System.Drawing.Size(339, 20);
			this.remoteSigningProxyHostTextBox.TabIndex = 45;
			// 
			// remoteSigningProxyHostLabel
			// 
			this.remoteSigningProxyHostLabel.AutoSize = true;
			this.remoteSigningProxyHostLabel.Location = new System.Drawing.Point(15, 651);
			this.remoteSigningProxyHostLabel.Name = "remoteSigningProxyHostLabel";
			this.remoteSigningProxyHostLabel.Size = new System.Drawing.Size(122, 13);
			this.remoteSigningProxyHostLabel.TabIndex = 44;
			this.remoteSigningProxyHostLabel.Text = "Адрес прокси-сервера";
			// 
			// remoteSigningProxyUserPasswordLabel
			// 
			this.remoteSigningProxyUserPasswordLabel.AutoSize = true;
			this.remoteSigningProxyUserPasswordLabel.Location = new System.Drawing.Point(15, 729);
			this.remoteSigningProxyUserPasswordLabel.Name = "remoteSigningProxyUserPasswordLabel";
			this.remoteSigningProxyUserPasswordLabel.Size = new System.Drawing.Size(129, 13);
			this.remoteSigningProxyUserPasswordLabel.TabIndex = 43;
			this.remoteSigningProxyUserPasswordLabel.Text = "Пароль прокси-сервера";
			// 
			// remoteSigningProxyUserPasswordTextBox
			// 
			this.remoteSigningProxyUserPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.remoteSigningProxyUserPasswordTextBox.Enabled = false;
			this.remoteSigningProxyUserPasswordTextBox.Location = new System.Drawing.Point(214, 726);
			this.remoteSigningProxyUserPasswordTextBox.Name = "remoteSigningProxyUserPasswordTextBox";
			this.remoteSigningProxyUserPasswordTextBox.Size = new System.Drawing.Size(339, 20);
			this.remoteSigningProxyUserPasswordTextBox.TabIndex = 42;
			this.remoteSigningProxyUserPasswordTextBox.UseSystemPasswordChar = true;
			// 
			// remoteSigningProxyUserTextBox
			// 
			this.remoteSigningProxyUserTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.remoteSigningProxyUserTextBox.Enabled = false;
			this.remoteSigningProxyUserTextBox.Location = new System.Drawing.Point(214, 700);
			this.remoteSigningProxyUserTextBox.Name = "remoteSigningProxyUserTextBox";
			this.remoteSigningProxyUserTextBox.Size = new System.Drawing.Size(339, 20);
			this.remoteSigningProxyUserTextBox.TabIndex = 41;
			// 
			// remoteSigningProxyUserLabel
			// 
			this.remoteSigningProxyUserLabel.AutoSize = true;
			this.remoteSigningProxyUserLabel.Location = new System.Drawing.Point(15, 703);
			this.remoteSigningProxyUserLabel.Name = "remoteSigningProxyUserLabel";
			this.remoteSigningProxyUserLabel.Size = new System.Drawing.Size(122, 13);
			this.remoteSigningProxyUserLabel.TabIndex = 40;
			this.remoteSigningProxyUserLabel.Text = "Логин прокси-сервера";
			// 
			// remoteSigningProxyPortNumericUpDown
			// 
			this.remoteSigningProxyPortNumericUpDown.Enabled = false;
			this.remoteSigningProxyPortNumericUpDown.Location = new System.Drawing.Point(214, 675);
			this.remoteSigningProxyPortNumericUpDown.Maximum = new decimal(new int[] {
			2147483647,
			0,
			0,
			0});
			this.remoteSigningProxyPortNumericUpDown.Name = "remoteSigningProxyPortNumericUpDown";
			this.remoteSigningProxyPortNumericUpDown.Size = new System.Drawing.Size(119, 20);
			this.remoteSigningProxyPortNumericUpDown.TabIndex = 47;
			// 
			// remoteSigningProxyPortLabel
			// 
			this.remoteSigningProxyPortLabel.AutoSize = true;
			this.remoteSigningProxyPortLabel.Location = new System.Drawing.Point(14, 677);
			this.remoteSigningProxyPortLabel.Name = "remoteSigningProxyPortLabel";
			this.remoteSigningProxyPortLabel.Size = new System.Drawing.Size(116, 13);
			this.remoteSigningProxyPortLabel.TabIndex = 46;
			this.remoteSigningProxyPortLabel.Text = "Порт прокси-сервера";
			// 
			// remoteSigningUseProxyCheckBox
			// 
			this.remoteSigningUseProxyCheckBox.AutoSize = true;
			this.remoteSigningUseProxyCheckBox.Enabled = false;
			this.remoteSigningUseProxyCheckBox.Location = new System.Drawing.Point(16, 625);
			this.remoteSigningUseProxyCheckBox.Name = "remoteSigningUseProxyCheckBox";
			this.remoteSigningUseProxyCheckBox.Size = new System.Drawing.Size(177, 17);
			this.remoteSigningUseProxyCheckBox.TabIndex = 40;
			this.remoteSigningUseProxyCheckBox.Text = "Использовать прокси-сервер";
			this.remoteSigningUseProxyCheckBox.UseVisualStyleBackColor = true;
			this.remoteSigningUseProxyCheckBox.CheckedChanged += new System.EventHandler(this.remoteSigningUseProxyCheckBox_CheckedChanged);
			// 
			// SettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(784, 801);
			this.Controls.Add(this.remoteSigningUseProxyCheckBox);
			this.Controls.Add(this.remoteSigningProxyPortNumericUpDown);
			this.Controls.Add(this.remoteSigningProxyPortLabel);
			this.Controls.Add(this.remoteSigningProxyHostTextBox);
			this.Controls.Add(this.remoteSigningHostTextBox);
			this.Controls.Add(this.remoteSigningProxyHostLabel);
			this.Controls.Add(this.remoteSigningHostLabel);
			this.Controls.Add(this.remoteSigningProxyUserPasswordLabel);
			this.Controls.Add(this.useRemoteSigningCheckBox);
			this.Controls.Add(this.remoteSigningProxyUserPasswordTextBox);
			this.Controls.Add(this.sendWithoutStartingToWorkflow);
			this.Controls.Add(this.remoteSigningProxyUserTextBox);
			this.Controls.Add(this.remoteSigningProxyUserLabel);
			this.Controls.Add(this.autoSendWhenProcessingCheckBox);
			this.Controls.Add(this.temporaryFolderPathLabel);
			this.Controls.Add(this.temporaryFolderPathButton);
			this.Controls.Add(this.temporaryFolderPathTextBox);
			this.Controls.Add(this.operatorTabControl);
			this.Controls.Add(this.numberOfDaysToSyncNumericUpDown);
			this.Controls.Add(this.syncIntervalNumericUpDown);
			this.Controls.Add(this.numberOfDaysToSyncLabel);
			this.Controls.Add(this.syncIntervalLabel);
			this.Controls.Add(this.autoSignWhenProcessingCheckBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "SettingsForm";
			this.Text = "Настройки электронного документооборота";
			this.Load += new System.EventHandler(this.SettingsForm_Load);
			this.Controls.SetChildIndex(this.autoSignWhenProcessingCheckBox, 0);
			this.Controls.SetChildIndex(this.syncIntervalLabel, 0);
			this.Controls.SetChildIndex(this.numberOfDaysToSyncLabel, 0);
			this.Controls.SetChildIndex(this.syncIntervalNumericUpDown, 0);
			this.Controls.SetChildIndex(this.numberOfDaysToSyncNumericUpDown, 0);
			this.Controls.SetChildIndex(this.operatorTabControl, 0);
			this.Controls.SetChildIndex(this.temporaryFolderPathTextBox, 0);
			this.Controls.SetChildIndex(this.pBottom, 0);
			this.Controls.SetChildIndex(this.temporaryFolderPathButton, 0);
			this.Controls.SetChildIndex(this.temporaryFolderPathLabel, 0);
			this.Controls.SetChildIndex(this.autoSendWhenProcessingCheckBox, 0);
			this.Controls.SetChildIndex(this.remoteSigningProxyUserLabel, 0);
			this.Controls.SetChildIndex(this.remoteSigningProxyUserTextBox, 0);
			this.Controls.SetChildIndex(this.sendWithoutStartingToWorkflow, 0);
			this.Controls.SetChildIndex(this.remoteSigningProxyUserPasswordTextBox, 0);
			this.Controls.SetChildIndex(this.useRemoteSigningCheckBox, 0);
			this.Controls.SetChildIndex(this.remoteSigningProxyUserPasswordLabel, 0);
			this.Controls.SetChildIndex(this.remoteSigningHostLabel, 0);
			this.Controls.SetChildIndex(this.remoteSigningProxyHostLabel, 0);
			this.Controls.SetChildIndex(this.remoteSigningHostTextBox, 0);
			this.Controls.SetChildIndex(this.remoteSigningProxyHostTextBox, 0);
			this.Controls.SetChildIndex(this.remoteSigningProxyPortLabel, 0);
			this.Controls.SetChildIndex(this.remoteSigningProxyPortNumericUpDown, 0);
			this.Controls.SetChildIndex(this.remoteSigningUseProxyCheckBox, 0);
			this.pBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.syncIntervalNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numberOfDaysToSyncNumericUpDown)).EndInit();
			this.operatorTabControl.ResumeLayout(false);
			this.diadocTabPage.ResumeLayout(false);
			this.diadocTabPage.PerformLayout();
			this.sbisTabPage.ResumeLayout(false);
			this.sbisTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.remoteSigningProxyPortNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox autoSignWhenProcessingCheckBox;
		private System.Windows.Forms.Label syncIntervalLabel;
		private System.Windows.Forms.Label numberOfDaysToSyncLabel;
		private System.Windows.Forms.NumericUpDown syncIntervalNumericUpDown;
		private System.Windows.Forms.NumericUpDown numberOfDaysToSyncNumericUpDown;
		private System.Windows.Forms.TabControl operatorTabControl;
		private System.Windows.Forms.TabPage diadocTabPage;
		private System.Windows.Forms.TabPage sbisTabPage;
		private System.Windows.Forms.TextBox diadocLoginTextBox;
		private System.Windows.Forms.TextBox diadocPathToSignCertTextBox;
		private System.Windows.Forms.TextBox diadocClientIdTextBox;
		private System.Windows.Forms.TextBox diadocApiUrlTextBox;
		private System.Windows.Forms.Label diadocLoginLabel;
		private System.Windows.Forms.Label diadocPathToSignCertLabel;
		private System.Windows.Forms.Label diadocClientIdLabel;
		private System.Windows.Forms.Label diadocApiUrlLabel;
		private System.Windows.Forms.TextBox diadocPasswordTextBox;
		private System.Windows.Forms.Label diadocPasswordLabel;
		private System.Windows.Forms.Label sbisPasswordLabel;
		private System.Windows.Forms.TextBox sbisPasswordTextBox;
		private System.Windows.Forms.TextBox sbisLoginTextBox;
		private System.Windows.Forms.TextBox sbisUrlTextBox;
		private System.Windows.Forms.Label sbisLoginLabel;
		private System.Windows.Forms.Label sbisUrlLabel;
		private System.Windows.Forms.TextBox sbisExtendedLoggingPathTextBox;
		private System.Windows.Forms.Label sbisExtendedLoggingPathLabel;
		private System.Windows.Forms.Button sbisExtendedLoggingPathChoiceButton;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.CheckBox sbisUseExtendedLoggingCheckBox;
		private System.Windows.Forms.RadioButton diadocLoginPasswordAuthenticationRadioButton;
		private System.Windows.Forms.TextBox diadocPathToAuthCertTextBox;
		private System.Windows.Forms.Label diadocPathToAuthCertLabel;
		private System.Windows.Forms.RadioButton diadocCertificateAuthenticationRadioButton;
		private System.Windows.Forms.TextBox sbisCertificateImprintToAuthTextBox;
		private System.Windows.Forms.Label sbisCertificateImprintToAuthLabel;
		private System.Windows.Forms.RadioButton sbisCertificateAuthenticationRadioButton;
		private System.Windows.Forms.RadioButton sbisLoginPasswordAuthenticationRadioButton;
		private System.Windows.Forms.Label sbisCertificateImprintToSignLabel;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button diadocPathToSignCertChoiceButton;
		private System.Windows.Forms.Button diadocPathToAuthCertChoiceButton;
		private System.Windows.Forms.Label sbisProxyPasswordLabel;
		private System.Windows.Forms.TextBox sbisProxyPasswordTextBox;
		private System.Windows.Forms.TextBox sbisProxyLoginTextBox;
		private System.Windows.Forms.Label sbisProxyLoginLabel;
		private System.Windows.Forms.CheckBox sbisUseProxyCheckBox;
		private System.Windows.Forms.TextBox sbisProxyAddressTextBox;
		private System.Windows.Forms.Label sbisProxyAddressLabel;
		private System.Windows.Forms.Button temporaryFolderPathButton;
		private System.Windows.Forms.TextBox temporaryFolderPathTextBox;
		private System.Windows.Forms.Label temporaryFolderPathLabel;
		private System.Windows.Forms.CheckBox autoSendWhenProcessingCheckBox;
		private System.Windows.Forms.TextBox sbisCertificateImprintToSignTextBox;
		private System.Windows.Forms.CheckBox sendWithoutStartingToWorkflow;
		private System.Windows.Forms.CheckBox useRemoteSigningCheckBox;
		private System.Windows.Forms.TextBox remoteSigningHostTextBox;
		private System.Windows.Forms.Label remoteSigningHostLabel;
		private System.Windows.Forms.TextBox remoteSigningProxyHostTextBox;
		private System.Windows.Forms.Label remoteSigningProxyHostLabel;
		private System.Windows.Forms.Label remoteSigningProxyUserPasswordLabel;
		private System.Windows.Forms.TextBox remoteSigningProxyUserPasswordTextBox;
		private System.Windows.Forms.TextBox remoteSigningProxyUserTextBox;
		private System.Windows.Forms.Label remoteSigningProxyUserLabel;
		private System.Windows.Forms.NumericUpDown remoteSigningProxyPortNumericUpDown;
		private System.Windows.Forms.Label remoteSigningProxyPortLabel;
		private System.Windows.Forms.CheckBox remoteSigningUseProxyCheckBox;
	}
}
