namespace ralraRex.Replication
{
	partial class ReplConfigForm
	{
		/// <summary>
		///  Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Инициализация формы для использования VS Forms designer.
		///  Не редактируйте исходный код задним числом окна.
		/// </summary>
		private System.Windows.Forms.Label ralraRexLabel1;
		private System.Windows.Forms.TextBox textGlobalCode;
		private System.Windows.Forms.Label ralraRexLabel2;
		private MetaData.Client.UCMetaPluginSelect pluginContractor;
		private System.Windows.Forms.CheckBox checkActive;
		private ralraRex.MetaData.Client.UCMetaPluginSelect accessPointImport;
		private ralraRex.MetaData.Client.UCMetaPluginSelect accessPointExport;
		private System.Windows.Forms.Label labelAccessPointExport;
		private System.Windows.Forms.Label labelAccessPointImport;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textNextSessionDoc;
		private System.Windows.Forms.Label labelTextNextSession;
		private System.Windows.Forms.Label labelComboExportModel;
		private System.Windows.Forms.ComboBox comboExportModel;
		private System.Windows.Forms.TextBox textContragentGlobal;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textCreateSessionCount;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textLastImportSessionDctForAll;
		private System.Windows.Forms.Label labeltextLastImportSessionDctForAll;
		private System.Windows.Forms.TabControl tabControlReplModel;
		private System.Windows.Forms.TabPage tabModelDocument;
		private System.Windows.Forms.DataGridView dgvModelDocument;
		private System.Windows.Forms.TabPage tabModelDictionary;
		private System.Windows.Forms.DataGridView dgvModelDictionary;
		private System.Windows.Forms.Panel panelSelf;
		private System.Windows.Forms.TextBox textLastExportSessionDctForAll;
		private System.Windows.Forms.Label labelTextLastExportSessionDctForAll;
		private System.Windows.Forms.Panel panelNotSelf;
		private System.Windows.Forms.TextBox textNextSessionDct;
		private System.Windows.Forms.Label labelTextNextSessionDct;
		private System.Windows.Forms.TextBox textSessionItemCountDct;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textSessionItemCountDoc;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkBroadcastChangesFromPeriferia;
		private System.Windows.Forms.CheckBox checkBoxExportRest;
		private System.Windows.Forms.Label labelAccessPointRest;
		private MetaData.Client.UCMetaPluginSelect accessPointRest;
		private System.Windows.Forms.TabPage tabModelRest;
		private System.Windows.Forms.DataGridView dgvModelRest;
		private System.Windows.Forms.TabControl tcSettings;
		private System.Windows.Forms.TabPage tpMain;
		private System.Windows.Forms.TabPage tpAdditional;
		private CommonEx.Controls.MetaPluginDictionarySelectControl ucAccessPointError;
		private CommonEx.Controls.MetaPluginDictionarySelectControl ucAccessPointCriticalError;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private CommonEx.Controls.ralraRexNumericBox nbCriticalErrorDays;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button bLocalRepFolder;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbLocalRepFolder;
		private System.Windows.Forms.Panel panelRests;
		private System.Windows.Forms.CheckBox checkBoxDctNotNeedExport;
		private System.Windows.Forms.ComboBox comboTransportType;
		private System.Windows.Forms.Label label10;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.ralraRexLabel1 = new System.Windows.Forms.Label();
			this.textGlobalCode = new System.Windows.Forms.TextBox();
			this.ralraRexLabel2 = new System.Windows.Forms.Label();
			this.checkActive = new System.Windows.Forms.CheckBox();
			this.pluginContractor = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.accessPointImport = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.accessPointExport = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.labelAccessPointExport = new System.Windows.Forms.Label();
			this.labelAccessPointImport = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textNextSessionDoc = new System.Windows.Forms.TextBox();
			this.labelTextNextSession = new System.Windows.Forms.Label();
			this.labelComboExportModel = new System.Windows.Forms.Label();
			this.comboExportModel = new System.Windows.Forms.ComboBox();
			this.textContragentGlobal = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textCreateSessionCount = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.textLastImportSessionDctForAll = new System.Windows.Forms.TextBox();
			this.labeltextLastImportSessionDctForAll = new System.Windows.Forms.Label();
			this.tabControlReplModel = new System.Windows.Forms.TabControl();
			this.tabModelDocument = new System.Windows.Forms.TabPage();
			this.dgvModelDocument = new System.Windows.Forms.DataGridView();
			this.tabModelDictionary = new System.Windows.Forms.TabPage();
			this.dgvModelDictionary = new System.Windows.Forms.DataGridView();
			this.tabModelRest = new System.Windows.Forms.TabPage();
			this.dgvModelRest = new System.Windows.Forms.DataGridView();
			this.panelSelf = new System.Windows.Forms.Panel();
			this.panelRests = new System.Windows.Forms.Panel();
			this.accessPointRest = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.labelAccessPointRest = new System.Windows.Forms.Label();
			this.checkBoxExportRest = new System.Windows.Forms.CheckBox();
			this.bLocalRepFolder = new System.Windows.Forms.Button();
			this.tbLocalRepFolder = new System.Windows.Forms.TextBox();
			this.textSessionItemCountDct = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textSessionItemCountDoc = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textLastExportSessionDctForAll = new System.Windows.Forms.TextBox();
			this.labelTextLastExportSessionDctForAll = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.panelNotSelf = new System.Windows.Forms.Panel();
			this.label10 = new System.Windows.Forms.Label();
			this.comboTransportType = new System.Windows.Forms.ComboBox();
			this.textNextSessionDct = new System.Windows.Forms.TextBox();
			this.labelTextNextSessionDct = new System.Windows.Forms.Label();
			this.checkBroadcastChangesFromPeriferia = new System.Windows.Forms.CheckBox();
			this.tcSettings = new System.Windows.Forms.TabControl();
			this.tpMain = new System.Windows.Forms.TabPage();
			this.checkBoxDctNotNeedExport = new System.Windows.Forms.CheckBox();
			this.tpAdditional = new System.Windows.Forms.TabPage();
			this.label8 = new System.Windows.Forms.Label();
			this.ucAccessPointError = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.ucAccessPointCriticalError = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.nbCriticalErrorDays = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tabControlReplModel.SuspendLayout();
			this.tabModelDocument.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvModelDocument)).BeginInit();
			this.tabModelDictionary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvModelDictionary)).BeginInit();
			this.tabModelRest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvModelRest)).BeginInit();
			this.panelSelf.SuspendLayout();
			this.panelRests.SuspendLayout();
			this.panelNotSelf.SuspendLayout();
			this.tcSettings.SuspendLayout();
			this.tpMain.SuspendLayout();
			this.tpAdditional.SuspendLayout();
			this.SuspendLayout();
			// 
			// ralraRexLabel1
			// 
			this.ralraRexLabel1.AutoSize = true;
			this.ralraRexLabel1.Location = new System.Drawing.Point(433, 31);
			this.ralraRexLabel1.Name = "ralraRexLabel1";
			this.ralraRexLabel1.Size = new System.Drawing.Size(109, 13);
			this.ralraRexLabel1.TabIndex = 4;
			this.ralraRexLabel1.Text = "Глобальный код БД";
			// 
			// textGlobalCode
			// 
			this.textGlobalCode.BackColor = System.Drawing.SystemColors.Window;
			this.textGlobalCode.Location = new System.Drawing.Point(547, 27);
			this.textGlobalCode.Name = "textGlobalCode";
			this.textGlobalCode.Size = new System.Drawing.Size(56, 20);
			this.textGlobalCode.TabIndex = 5;
			this.textGlobalCode.TextChanged += new System.EventHandler(this.textGlobalCode_TextChanged);
			// 
			// ralraRexLabel2
			// 
			this.ralraRexLabel2.AutoSize = true;
			this.ralraRexLabel2.Location = new System.Drawing.Point(9, 8);
			this.ralraRexLabel2.Name = "ralraRexLabel2";
			this.ralraRexLabel2.Size = new System.Drawing.Size(65, 13);
			this.ralraRexLabel2.TabIndex = 0;
			this.ralraRexLabel2.Text = "Контрагент";
			// 
			// checkActive
			// 
			this.checkActive.AutoSize = true;
			this.checkActive.Location = new System.Drawing.Point(7, 7);
			this.checkActive.Name = "checkActive";
			this.checkActive.Size = new System.Drawing.Size(68, 17);
			this.checkActive.TabIndex = 0;
			this.checkActive.Text = "Активно";
			this.checkActive.UseVisualStyleBackColor = true;
			// 
			// pluginContractor
			// 
			this.pluginContractor.ButtonStyle = MetaData.Client.EButtonStyle.OpenForm;
			this.pluginContractor.Location = new System.Drawing.Point(113, 4);
			this.pluginContractor.Mnemocode = "CONTRACTOR";
			this.pluginContractor.Name = "pluginContractor";
			this.pluginContractor.Size = new System.Drawing.Size(386, 21);
			this.pluginContractor.TabIndex = 1;
			this.pluginContractor.ValueChanged += new ralraRex.MetaData.Client.UCMetaPluginSelect.ValueChangedDelegate(this.pluginContractor_ValueChanged);
			// 
			// accessPointImport
			// 
			this.accessPointImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.accessPointImport.BackColor = System.Drawing.SystemColors.Window;
			this.accessPointImport.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.OpenForm;
			this.accessPointImport.Location = new System.Drawing.Point(277, 6);
			this.accessPointImport.Mnemocode = "ACCESS_POINT";
			this.accessPointImport.Name = "accessPointImport";
			this.accessPointImport.Size = new System.Drawing.Size(306, 20);
			this.accessPointImport.TabIndex = 1;
			// 
			// accessPointExport
			// 
			this.accessPointExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.accessPointExport.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.OpenForm;
			this.accessPointExport.Location = new System.Drawing.Point(277, 30);
			this.accessPointExport.Mnemocode = "ACCESS_POINT";
			this.accessPointExport.Name = "accessPointExport";
			this.accessPointExport.Size = new System.Drawing.Size(306, 20);
			this.accessPointExport.TabIndex = 3;
			// 
			// labelAccessPointExport
			// 
			this.labelAccessPointExport.AutoSize = true;
			this.labelAccessPointExport.Location = new System.Drawing.Point(6, 34);
			this.labelAccessPointExport.Name = "labelAccessPointExport";
			this.labelAccessPointExport.Size = new System.Drawing.Size(151, 13);
			this.labelAccessPointExport.TabIndex = 2;
			this.labelAccessPointExport.Text = "Точка доступа для экспорта";
			// 
			// labelAccessPointImport
			// 
			this.labelAccessPointImport.AutoSize = true;
			this.labelAccessPointImport.Location = new System.Drawing.Point(6, 13);
			this.labelAccessPointImport.Name = "labelAccessPointImport";
			this.labelAccessPointImport.Size = new System.Drawing.Size(147, 13);
			this.labelAccessPointImport.TabIndex = 0;
			this.labelAccessPointImport.Text = "Точка доступа для импорта";
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(446, 575);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(77, 24);
			this.buttonOk.TabIndex = 8;
			this.buttonOk.Text = "Сохранить";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.Location = new System.Drawing.Point(529, 575);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(77, 24);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Отменить";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// textNextSessionDoc
			// 
			this.textNextSessionDoc.BackColor = System.Drawing.SystemColors.Window;
			this.textNextSessionDoc.Location = new System.Drawing.Point(211, 31);
			this.textNextSessionDoc.Name = "textNextSessionDoc";
			this.textNextSessionDoc.Size = new System.Drawing.Size(65, 20);
			this.textNextSessionDoc.TabIndex = 4;
			this.textNextSessionDoc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelTextNextSession
			// 
			this.labelTextNextSession.Location = new System.Drawing.Point(4, 32);
			this.labelTextNextSession.Name = "labelTextNextSession";
			this.labelTextNextSession.Size = new System.Drawing.Size(211, 18);
			this.labelTextNextSession.TabIndex = 3;
			this.labelTextNextSession.Text = "Номер ожидаемой сессии документов";
			// 
			// labelComboExportModel
			// 
			this.labelComboExportModel.AutoSize = true;
			this.labelComboExportModel.Location = new System.Drawing.Point(282, 8);
			this.labelComboExportModel.Name = "labelComboExportModel";
			this.labelComboExportModel.Size = new System.Drawing.Size(159, 13);
			this.labelComboExportModel.TabIndex = 1;
			this.labelComboExportModel.Text = "Модель экспорта документов";
			// 
			// comboExportModel
			// 
			this.comboExportModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboExportModel.FormattingEnabled = true;
			this.comboExportModel.Location = new System.Drawing.Point(445, 4);
			this.comboExportModel.Name = "comboExportModel";
			this.comboExportModel.Size = new System.Drawing.Size(131, 21);
			this.comboExportModel.TabIndex = 2;
			// 
			// textContragentGlobal
			// 
			this.textContragentGlobal.BackColor = System.Drawing.SystemColors.Control;
			this.textContragentGlobal.ForeColor = System.Drawing.Color.Navy;
			this.textContragentGlobal.Location = new System.Drawing.Point(113, 27);
			this.textContragentGlobal.Name = "textContragentGlobal";
			this.textContragentGlobal.ReadOnly = true;
			this.textContragentGlobal.Size = new System.Drawing.Size(272, 20);
			this.textContragentGlobal.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(9, 31);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(90, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "Глобальный код";
			// 
			// textCreateSessionCount
			// 
			this.textCreateSessionCount.BackColor = System.Drawing.SystemColors.Window;
			this.textCreateSessionCount.Location = new System.Drawing.Point(277, 55);
			this.textCreateSessionCount.Name = "textCreateSessionCount";
			this.textCreateSessionCount.Size = new System.Drawing.Size(53, 20);
			this.textCreateSessionCount.TabIndex = 5;
			this.textCreateSessionCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(7, 54);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(224, 18);
			this.label6.TabIndex = 4;
			this.label6.Text = "Кол-во сессий, создаваемых за один раз";
			// 
			// textLastImportSessionDctForAll
			// 
			this.textLastImportSessionDctForAll.AcceptsReturn = true;
			this.textLastImportSessionDctForAll.BackColor = System.Drawing.SystemColors.Window;
			this.textLastImportSessionDctForAll.Location = new System.Drawing.Point(521, 44);
			this.textLastImportSessionDctForAll.Name = "textLastImportSessionDctForAll";
			this.textLastImportSessionDctForAll.Size = new System.Drawing.Size(53, 20);
			this.textLastImportSessionDctForAll.TabIndex = 3;
			this.textLastImportSessionDctForAll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labeltextLastImportSessionDctForAll
			// 
			this.labeltextLastImportSessionDctForAll.Location = new System.Drawing.Point(293, 41);
			this.labeltextLastImportSessionDctForAll.Name = "labeltextLastImportSessionDctForAll";
			this.labeltextLastImportSessionDctForAll.Size = new System.Drawing.Size(212, 26);
			this.labeltextLastImportSessionDctForAll.TabIndex = 2;
			this.labeltextLastImportSessionDctForAll.Text = "Номер последней загруженной сессии справочников для всех";
			// 
			// tabControlReplModel
			// 
			this.tabControlReplModel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlReplModel.Controls.Add(this.tabModelDocument);
			this.tabControlReplModel.Controls.Add(this.tabModelDictionary);
			this.tabControlReplModel.Controls.Add(this.tabModelRest);

			this.tabControlReplModel.Location = new System.Drawing.Point(10, 363);
			this.tabControlReplModel.Name = "tabControlReplModel";

			this.tabControlReplModel.SelectedIndex = 0;
			this.tabControlReplModel.Size = new System.Drawing.Size(598, 206);
			this.tabControlReplModel.TabIndex = 7;
			// 
			// tabModelDocument
			// 
			this.tabModelDocument.Controls.Add(this.dgvModelDocument);
			this.tabModelDocument.Location = new System.Drawing.Point(4, 22);
			this.tabModelDocument.Name = "tabModelDocument";
			this.tabModelDocument.Padding = new System.Windows.Forms.Padding(3);
			this.tabModelDocument.Size = new System.Drawing.Size(590, 180);
			this.tabModelDocument.TabIndex = 0;
			this.tabModelDocument.Text = "Модель \"Документ\"";
			this.tabModelDocument.UseVisualStyleBackColor = true;
			// 
			// dgvModelDocument
			// 
			this.dgvModelDocument.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvModelDocument.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvModelDocument.Location = new System.Drawing.Point(3, 3);
			this.dgvModelDocument.Name = "dgvModelDocument";
			this.dgvModelDocument.Size = new System.Drawing.Size(584, 174);
			this.dgvModelDocument.TabIndex = 9;
			// 
			// tabModelDictionary
			// 
			this.tabModelDictionary.Controls.Add(this.dgvModelDictionary);
			this.tabModelDictionary.Location = new System.Drawing.Point(4, 22);
			this.tabModelDictionary.Name = "tabModelDictionary";
			this.tabModelDictionary.Padding = new System.Windows.Forms.Padding(3);
			this.tabModelDictionary.Size = new System.Drawing.Size(590, 180);
			this.tabModelDictionary.TabIndex = 1;
			this.tabModelDictionary.Text = "Модель \"Справочник\"";
			this.tabModelDictionary.UseVisualStyleBackColor = true;
			// 
			// dgvModelDictionary
			// 
			this.dgvModelDictionary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvModelDictionary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvModelDictionary.Location = new System.Drawing.Point(3, 3);
			this.dgvModelDictionary.Name = "dgvModelDictionary";
			this.dgvModelDictionary.Size = new System.Drawing.Size(584, 174);
			this.dgvModelDictionary.TabIndex = 10;
			// 
			// tabModelRest
			// 
			this.tabModelRest.Controls.Add(this.dgvModelRest);
			this.tabModelRest.Location = new System.Drawing.Point(4, 22);
			this.tabModelRest.Name = "tabModelRest";
			this.tabModelRest.Padding = new System.Windows.Forms.Padding(3);
			this.tabModelRest.Size = new System.Drawing.Size(590, 180);
			this.tabModelRest.TabIndex = 2;
			this.tabModelRest.Text = "Модель \"Остатки\"";
			this.tabModelRest.UseVisualStyleBackColor = true;
			// 
			// dgvModelRest
			// 
			this.dgvModelRest.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvModelRest.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvModelRest.Location = new System.Drawing.Point(3, 3);
			this.dgvModelRest.Name = "dgvModelRest";
			this.dgvModelRest.Size = new System.Drawing.Size(584, 174);
			this.dgvModelRest.TabIndex = 11;
			// 
			// panelSelf
			// 
			this.panelSelf.Controls.Add(this.panelRests);
			this.panelSelf.Controls.Add(this.bLocalRepFolder);
			this.panelSelf.Controls.Add(this.tbLocalRepFolder);
			this.panelSelf.Controls.Add(this.textSessionItemCountDct);
			this.panelSelf.Controls.Add(this.label1);
			this.panelSelf.Controls.Add(this.textSessionItemCountDoc);
			this.panelSelf.Controls.Add(this.label2);
			this.panelSelf.Controls.Add(this.textLastImportSessionDctForAll);
			this.panelSelf.Controls.Add(this.textLastExportSessionDctForAll);
			this.panelSelf.Controls.Add(this.labeltextLastImportSessionDctForAll);
			this.panelSelf.Controls.Add(this.labelTextLastExportSessionDctForAll);
			this.panelSelf.Controls.Add(this.label9);
			this.panelSelf.Location = new System.Drawing.Point(6, 93);
			this.panelSelf.Name = "panelSelf";
			this.panelSelf.Size = new System.Drawing.Size(578, 124);
			this.panelSelf.TabIndex = 7;
			// 
			// panelRests
			// 
			this.panelRests.Controls.Add(this.accessPointRest);
			this.panelRests.Controls.Add(this.labelAccessPointRest);
			this.panelRests.Controls.Add(this.checkBoxExportRest);
			this.panelRests.Location = new System.Drawing.Point(2, 94);
			this.panelRests.Name = "panelRests";
			this.panelRests.Size = new System.Drawing.Size(572, 28);
			this.panelRests.TabIndex = 16;
			// 
			// accessPointRest
			// 
			this.accessPointRest.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.OpenForm;
			this.accessPointRest.Location = new System.Drawing.Point(294, 4);
			this.accessPointRest.Mnemocode = "ACCESS_POINT";
			this.accessPointRest.Name = "accessPointRest";
			this.accessPointRest.Size = new System.Drawing.Size(275, 21);
			this.accessPointRest.TabIndex = 9;
			// 
			// labelAccessPointRest
			// 
			this.labelAccessPointRest.AutoSize = true;
			this.labelAccessPointRest.Location = new System.Drawing.Point(141, 6);
			this.labelAccessPointRest.Name = "labelAccessPointRest";
			this.labelAccessPointRest.Size = new System.Drawing.Size(150, 13);
			this.labelAccessPointRest.TabIndex = 8;
			this.labelAccessPointRest.Text = "Точка доступа для остатков";
			// 
			// checkBoxExportRest
			// 
			this.checkBoxExportRest.AutoSize = true;
			this.checkBoxExportRest.Location = new System.Drawing.Point(3, 5);
			this.checkBoxExportRest.Name = "checkBoxExportRest";
			this.checkBoxExportRest.Size = new System.Drawing.Size(125, 17);
			this.checkBoxExportRest.TabIndex = 10;
			this.checkBoxExportRest.Text = "Выгружать остатки";
			this.checkBoxExportRest.UseVisualStyleBackColor = true;
			// 
			// bLocalRepFolder
			// 
			this.bLocalRepFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bLocalRepFolder.Location = new System.Drawing.Point(550, 18);
			this.bLocalRepFolder.Name = "bLocalRepFolder";
			this.bLocalRepFolder.Size = new System.Drawing.Size(24, 22);
			this.bLocalRepFolder.TabIndex = 15;
			this.bLocalRepFolder.Text = "...";
			this.bLocalRepFolder.UseVisualStyleBackColor = true;
			this.bLocalRepFolder.Click += new System.EventHandler(this.bLocalRepFolder_Click);
			// 
			// tbLocalRepFolder
			// 
			this.tbLocalRepFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLocalRepFolder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.tbLocalRepFolder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			this.tbLocalRepFolder.Location = new System.Drawing.Point(7, 19);
			this.tbLocalRepFolder.MaxLength = 1024;
			this.tbLocalRepFolder.Name = "tbLocalRepFolder";
			this.tbLocalRepFolder.Size = new System.Drawing.Size(543, 20);
			this.tbLocalRepFolder.TabIndex = 13;
			// 
			// textSessionItemCountDct
			// 
			this.textSessionItemCountDct.BackColor = System.Drawing.SystemColors.Window;
			this.textSessionItemCountDct.Location = new System.Drawing.Point(521, 70);
			this.textSessionItemCountDct.Name = "textSessionItemCountDct";
			this.textSessionItemCountDct.Size = new System.Drawing.Size(53, 20);
			this.textSessionItemCountDct.TabIndex = 7;
			this.textSessionItemCountDct.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(293, 73);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(225, 17);
			this.label1.TabIndex = 6;
			this.label1.Text = "Кол-во элементов в сессии справочников";
			// 
			// textSessionItemCountDoc
			// 
			this.textSessionItemCountDoc.BackColor = System.Drawing.SystemColors.Window;
			this.textSessionItemCountDoc.Location = new System.Drawing.Point(234, 70);
			this.textSessionItemCountDoc.Name = "textSessionItemCountDoc";
			this.textSessionItemCountDoc.Size = new System.Drawing.Size(53, 20);
			this.textSessionItemCountDoc.TabIndex = 5;
			this.textSessionItemCountDoc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 73);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(224, 17);
			this.label2.TabIndex = 4;
			this.label2.Text = "Кол-во элементов в сессии документов";
			// 
			// textLastExportSessionDctForAll
			// 
			this.textLastExportSessionDctForAll.BackColor = System.Drawing.SystemColors.Control;
			this.textLastExportSessionDctForAll.Enabled = false;
			this.textLastExportSessionDctForAll.Location = new System.Drawing.Point(234, 44);
			this.textLastExportSessionDctForAll.Name = "textLastExportSessionDctForAll";
			this.textLastExportSessionDctForAll.Size = new System.Drawing.Size(53, 20);
			this.textLastExportSessionDctForAll.TabIndex = 1;
			this.textLastExportSessionDctForAll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textLastExportSessionDctForAll.TextChanged += new System.EventHandler(this.textLastExportSessionDctForAll_TextChanged);
			// 
			// labelTextLastExportSessionDctForAll
			// 
			this.labelTextLastExportSessionDctForAll.Location = new System.Drawing.Point(4, 41);
			this.labelTextLastExportSessionDctForAll.Name = "labelTextLastExportSessionDctForAll";
			this.labelTextLastExportSessionDctForAll.Size = new System.Drawing.Size(219, 28);
			this.labelTextLastExportSessionDctForAll.TabIndex = 0;
			this.labelTextLastExportSessionDctForAll.Text = "Номер последней выгруженной сессии справочников для всех";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(4, 2);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(287, 13);
			this.label9.TabIndex = 14;
			this.label9.Text = "Путь к локальному хранилищу (с общим доступом): ";
			// 
			// panelNotSelf
			// 
			this.panelNotSelf.Controls.Add(this.textNextSessionDoc);
			this.panelNotSelf.Controls.Add(this.label10);
			this.panelNotSelf.Controls.Add(this.comboTransportType);
			this.panelNotSelf.Controls.Add(this.textNextSessionDct);
			this.panelNotSelf.Controls.Add(this.labelTextNextSessionDct);
			this.panelNotSelf.Controls.Add(this.labelComboExportModel);
			this.panelNotSelf.Controls.Add(this.comboExportModel);
			this.panelNotSelf.Controls.Add(this.labelTextNextSession);
			this.panelNotSelf.Controls.Add(this.checkActive);
			this.panelNotSelf.Location = new System.Drawing.Point(6, 220);
			this.panelNotSelf.Name = "panelNotSelf";
			this.panelNotSelf.Size = new System.Drawing.Size(578, 58);
			this.panelNotSelf.TabIndex = 8;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(88, 8);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(61, 13);
			this.label10.TabIndex = 8;
			this.label10.Text = "Транспорт";
			// 
			// comboTransportType
			// 
			this.comboTransportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTransportType.FormattingEnabled = true;
			this.comboTransportType.Location = new System.Drawing.Point(153, 4);
			this.comboTransportType.Name = "comboTransportType";
			this.comboTransportType.Size = new System.Drawing.Size(122, 21);
			this.comboTransportType.TabIndex = 7;
			// 
			// textNextSessionDct
			// 
			this.textNextSessionDct.BackColor = System.Drawing.SystemColors.Window;
			this.textNextSessionDct.Location = new System.Drawing.Point(506, 32);
			this.textNextSessionDct.Name = "textNextSessionDct";
			this.textNextSessionDct.Size = new System.Drawing.Size(69, 20);
			this.textNextSessionDct.TabIndex = 6;
			this.textNextSessionDct.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// labelTextNextSessionDct
			// 
			this.labelTextNextSessionDct.Location = new System.Drawing.Point(282, 33);
			this.labelTextNextSessionDct.Name = "labelTextNextSessionDct";
			this.labelTextNextSessionDct.Size = new System.Drawing.Size(218, 17);
			this.labelTextNextSessionDct.TabIndex = 5;
			this.labelTextNextSessionDct.Text = "Номер ожидаемой сессии справочников";
			// 
			// checkBroadcastChangesFromPeriferia
			// 
			this.checkBroadcastChangesFromPeriferia.AutoSize = true;
			this.checkBroadcastChangesFromPeriferia.Location = new System.Drawing.Point(337, 57);
			this.checkBroadcastChangesFromPeriferia.Name = "checkBroadcastChangesFromPeriferia";
			this.checkBroadcastChangesFromPeriferia.Size = new System.Drawing.Size(242, 17);
			this.checkBroadcastChangesFromPeriferia.TabIndex = 6;
			this.checkBroadcastChangesFromPeriferia.Text = "Рассылать изменения другим участникам";
			this.checkBroadcastChangesFromPeriferia.UseVisualStyleBackColor = true;
			// 
			// tcSettings
			// 
			this.tcSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcSettings.Controls.Add(this.tpMain);
			this.tcSettings.Controls.Add(this.tpAdditional);
			this.tcSettings.Location = new System.Drawing.Point(12, 53);
			this.tcSettings.Name = "tcSettings";
			this.tcSettings.SelectedIndex = 0;
			this.tcSettings.Size = new System.Drawing.Size(596, 308);
			this.tcSettings.TabIndex = 6;
			// 
			// tpMain
			// 
			this.tpMain.Controls.Add(this.labelAccessPointImport);
			this.tpMain.Controls.Add(this.checkBroadcastChangesFromPeriferia);
			this.tpMain.Controls.Add(this.accessPointImport);
			this.tpMain.Controls.Add(this.panelNotSelf);
			this.tpMain.Controls.Add(this.accessPointExport);
			this.tpMain.Controls.Add(this.panelSelf);
			this.tpMain.Controls.Add(this.labelAccessPointExport);
			this.tpMain.Controls.Add(this.textCreateSessionCount);
			this.tpMain.Controls.Add(this.checkBoxDctNotNeedExport);
			this.tpMain.Controls.Add(this.label6);
			this.tpMain.Location = new System.Drawing.Point(4, 22);
			this.tpMain.Name = "tpMain";
			this.tpMain.Padding = new System.Windows.Forms.Padding(3);
			this.tpMain.Size = new System.Drawing.Size(588, 282);
			this.tpMain.TabIndex = 0;
			this.tpMain.Text = "Основные настройки";
			this.tpMain.UseVisualStyleBackColor = true;
			// 
			// checkBoxDctNotNeedExport
			// 
			this.checkBoxDctNotNeedExport.AutoSize = true;
			this.checkBoxDctNotNeedExport.Location = new System.Drawing.Point(10, 74);
			this.checkBoxDctNotNeedExport.Name = "checkBoxDctNotNeedExport";
			this.checkBoxDctNotNeedExport.Size = new System.Drawing.Size(257, 17);
			this.checkBoxDctNotNeedExport.TabIndex = 12;
			this.checkBoxDctNotNeedExport.Text = "Cправочники для этой БД формируется в ЦО";
			this.checkBoxDctNotNeedExport.UseVisualStyleBackColor = true;
			// 
			// tpAdditional
			// 
			this.tpAdditional.Controls.Add(this.label8);
			this.tpAdditional.Controls.Add(this.ucAccessPointError);
			this.tpAdditional.Controls.Add(this.ucAccessPointCriticalError);
			this.tpAdditional.Controls.Add(this.nbCriticalErrorDays);
			this.tpAdditional.Controls.Add(this.label4);
			this.tpAdditional.Controls.Add(this.label3);
			this.tpAdditional.Controls.Add(this.label7);
			this.tpAdditional.Location = new System.Drawing.Point(4, 22);
			this.tpAdditional.Name = "tpAdditional";
			this.tpAdditional.Padding = new System.Windows.Forms.Padding(3);
			this.tpAdditional.Size = new System.Drawing.Size(588, 282);
			this.tpAdditional.TabIndex = 1;
			this.tpAdditional.Text = "Дополнительно";
			this.tpAdditional.UseVisualStyleBackColor = true;
			this.tpAdditional.Click += new System.EventHandler(this.tpAdditional_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(386, 41);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(31, 13);
			this.label8.TabIndex = 4;
			this.label8.Text = "дней";
			// 
			// ucAccessPointError
			// 
			this.ucAccessPointError.BackColor = System.Drawing.Color.White;
			this.ucAccessPointError.ClearTextOnValidatingIfValueIsEmpty = true;
			this.ucAccessPointError.ELikeTextOption = MetaData.Core.ELikeTextOption.Auto;
			this.ucAccessPointError.FocusAfterSelectEntity = true;
			this.ucAccessPointError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.ucAccessPointError.Location = new System.Drawing.Point(287, 12);
			this.ucAccessPointError.Name = "ucAccessPointError";
			this.ucAccessPointError.PluginMnemocode = "ACCESS_POINT";
			this.ucAccessPointError.SelectNextControlAfterSelectEntity = false;
			this.ucAccessPointError.Size = new System.Drawing.Size(300, 20);
			this.ucAccessPointError.TabIndex = 1;
			this.ucAccessPointError.UseEnterToOpenPlugin = true;
			this.ucAccessPointError.UseSpaceToOpenPlugin = true;
			// 
			// ucAccessPointCriticalError
			// 
			this.ucAccessPointCriticalError.BackColor = System.Drawing.Color.Yellow;
			this.ucAccessPointCriticalError.ClearTextOnValidatingIfValueIsEmpty = true;
			this.ucAccessPointCriticalError.ELikeTextOption = MetaData.Core.ELikeTextOption.Auto;
			this.ucAccessPointCriticalError.FocusAfterSelectEntity = true;
			this.ucAccessPointCriticalError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.ucAccessPointCriticalError.Location = new System.Drawing.Point(347, 64);
			this.ucAccessPointCriticalError.Name = "ucAccessPointCriticalError";
			this.ucAccessPointCriticalError.PluginMnemocode = "ACCESS_POINT";
			this.ucAccessPointCriticalError.SelectNextControlAfterSelectEntity = false;
			this.ucAccessPointCriticalError.Size = new System.Drawing.Size(238, 20);
			this.ucAccessPointCriticalError.TabIndex = 6;
			this.ucAccessPointCriticalError.UseEnterToOpenPlugin = true;
			this.ucAccessPointCriticalError.UseSpaceToOpenPlugin = true;
			// 
			// nbCriticalErrorDays
			// 
			this.nbCriticalErrorDays.DecimalPlaces = 0;
			this.nbCriticalErrorDays.DecimalSeparator = '.';
			this.nbCriticalErrorDays.Location = new System.Drawing.Point(347, 38);
			this.nbCriticalErrorDays.MaxLength = 2;
			this.nbCriticalErrorDays.Name = "nbCriticalErrorDays";
			this.nbCriticalErrorDays.Nullable = false;
			this.nbCriticalErrorDays.Positive = true;
			this.nbCriticalErrorDays.Size = new System.Drawing.Size(33, 20);
			this.nbCriticalErrorDays.TabIndex = 3;
			this.nbCriticalErrorDays.Text = "0";
			this.nbCriticalErrorDays.ThousandSeparator = ' ';
			this.nbCriticalErrorDays.TypingMode = CommonEx.Controls.TypingMode.Delete;
			this.nbCriticalErrorDays.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(335, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "Точка доступа для отправки сообщений о критических ошибках:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(275, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Точка доступа для отправки сообщений об ошибках:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(3, 41);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(324, 13);
			this.label7.TabIndex = 2;
			this.label7.Text = "Ошибка является критической если не исправлена в течении:";
			// 
			// ReplConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(618, 607);
			this.Controls.Add(this.tabControlReplModel);
			this.Controls.Add(this.textContragentGlobal);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.pluginContractor);
			this.Controls.Add(this.textGlobalCode);
			this.Controls.Add(this.tcSettings);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.ralraRexLabel1);
			this.Controls.Add(this.ralraRexLabel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ReplConfigForm";
			this.Load += new System.EventHandler(this.ReplConfigForm_Load);
			this.tabControlReplModel.ResumeLayout(false);
			this.tabModelDocument.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvModelDocument)).EndInit();
			this.tabModelDictionary.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvModelDictionary)).EndInit();
			this.tabModelRest.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvModelRest)).EndInit();
			this.panelSelf.ResumeLayout(false);
			this.panelSelf.PerformLayout();
			this.panelRests.ResumeLayout(false);
			this.panelRests.PerformLayout();
			this.panelNotSelf.ResumeLayout(false);
			this.panelNotSelf.PerformLayout();
			this.tcSettings.ResumeLayout(false);
			this.tpMain.ResumeLayout(false);
			this.tpMain.PerformLayout();
			this.tpAdditional.ResumeLayout(false);
			this.tpAdditional.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
