namespace ralraRex.Replication
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using ralraRex.CommonEx;
	using ralraRex.CommonEx.Controls;
	using ralraRex.MetaData;
	using ralraRex.MetaData.Client;
	using ralraRex.MetaData.Core;
	using ReplicationLib;
	using ReplicationLib.ReplConfig;

	/// <summary>
	/// Репликация. Участники репликации.
	/// Форма редактирования строки в справочнике участников репликации
	/// </summary>
	public partial class ReplConfigForm : BaseDialogForm {

		private bool initCompletad = false;
		REPLICATION_CONFIG_BL bl;
		ReplicationLib.ReplConfig.REPLICATION_CONFIG editObject;

		DataGridViewColumn colImportDoc;
		DataGridViewColumn colImportDict;
		DataGridViewColumn colExportDoc;
		DataGridViewColumn colExportDict;
		List<REPLICATION_TRANSPORT_TYPE> mTransportTypeList;

		/// <summary>
		/// Получить список существующих типов транспортной системы
		/// </summary>
		List<REPLICATION_TRANSPORT_TYPE> TransportTypeList {
			// The transport type list is loaded once on first use and cached for the life of the
			// form.
			get {
				if (mTransportTypeList == null)
					mTransportTypeList = REPLICATION_TRANSPORT_TYPE_BL.ListAll().ToList();
				return mTransportTypeList;
			}
		}

		public ReplConfigForm() {
			InitializeComponent();
		}
		
		/// <summary>
		/// Класс редактирования строки спрвочник.
		/// </summary>
		public ReplicationLib.ReplConfig.REPLICATION_CONFIG EditObject { get { return editObject; } }

		/// <summary>
		/// Инифиализируем окно редактирования строки справочника
		/// </summary>
		/// <param name="editMode">режим редактирования</param>
		/// <param name="rowGuid">идентификатор строки в справочнике, если есть</param>
		public void InitForm(EEditMode editMode, Guid rowGuid) {
			bl = new REPLICATION_CONFIG_BL();

			// 1. Очиищаем данные и биндинги окна
			if (editMode == EEditMode.INSERT) {
				this.Text = "Новый элемент";
				// Guid.Empty with the second argument true gives a new row. IS_SELF is forced to
				// false, so a new item is always another participant and never the own one.
				editObject = bl.Load(Guid.Empty, true);
				editObject.IS_SELF = false;
			}

			else if (editMode == EEditMode.EDIT) {
				this.Text = "Редактирование";
				editObject = bl.Load(rowGuid, true);
			}

			// 2. Подготавливаем контролы
			// список моделей экспорта данных
			comboExportModel.DataSource = EExportModel.List;

			// список контролов типов транспортной системы
			comboTransportType.DataSource = (from x in TransportTypeList where x.DELETED == null select x.NAME).ToList();

			// моделей документов
			dgvModelDocument.DataSource = editObject.Documents;

			// моделей справочников
			dgvModelDictionary.DataSource = editObject.Dictionaries;

			// моделей остатков
			dgvModelRest.DataSource = editObject.Rest;

			// Инициализируем управление отображением вкладки "Остатки"
			InitializeRestsGui();

			// подготавливаем моделей документов
			InitializeDataGridView();

			// 3. Биндим данные объекта - в окно редактирования
			Object2Control();

			// This runs after the columns exist, so the document headers pick up the loaded
			// GLOBAL_CODE.
			RefreshForm();

			// 4. Инициализация на форме "Загружена", необходимо для событий element changed и т.д.
			initCompletad = true;
		}

		/// <summary>
		/// Инициализирует GUI для управления репликацией остатков
		/// </summary>
		private void InitializeRestsGui()
		{
			// Проверяем, что выгрузка остатков разрешена 
			if (!LicenseChecker.TryModuleLicensed(LicensedModules.REPLICATION_REST))
			{
				panelRests.Visible = false;
				
				// Также убираем вкладку моделей остатков
				if (tabControlReplModel.TabPages.Contains(tabModelRest))
					tabControlReplModel.TabPages.Remove(tabModelRest);
			}
		}

		/// <summary>
		/// Инициализация вкладки с моделью репликации.
		/// </summary>
		private void InitializeDataGridView() {

			// For the own participant the document tab is detached and only the dictionary tab
			// stays. For others the dictionary tab is re-parented, and the stock tab is removed.
			if (editObject.IS_SELF) {
				tabControlReplModel.TabPages["tabModelDocument"].Parent = null;
			}
			else {
				tabControlReplModel.TabPages["tabModelDictionary"].Parent = tabControlReplModel;
				if (tabControlReplModel.TabPages.Contains(tabModelRest))
					tabControlReplModel.TabPages.Remove(tabModelRest);
			}

			// Document Grid
			dgvModelDocument.Columns.Clear();
			dgvModelDocument.AutoGenerateColumns = false;
			dgvModelDocument.AllowUserToAddRows = false;
			dgvModelDocument.AllowUserToResizeRows = false;
			dgvModelDocument.RowHeadersWidth = 24;
			dgvModelDocument.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

			// The same text and check cell templates serve as prototypes for the columns of all
			// three grids.
			DataGridViewTextBoxCell cellText = new DataGridViewTextBoxCell();
			cellText.ValueType = typeof(string);

			DataGridViewCheckBoxCell cellCheck = new DataGridViewCheckBoxCell();
			cellCheck.ValueType = typeof(bool);

			// ColumnDescription
			DataGridViewColumn columnDescription = new DataGridViewColumn(cellText);
			columnDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			// All three description columns take half the document grid's width, which is the
			// width of that grid at the time this runs. The check columns share the rest through
			// Fill.
			columnDescription.Width = dgvModelDocument.Width * 50 / 100;
			columnDescription.ReadOnly = true;
			columnDescription.HeaderText = "Документ";
			columnDescription.DataPropertyName = "DOC_NAME";
			dgvModelDocument.Columns.Add(columnDescription);

			// colImportDoc
			colImportDoc = new DataGridViewColumn(cellCheck);
			colImportDoc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colImportDoc.DataPropertyName = "IMPORT";
			dgvModelDocument.Columns.Add(colImportDoc);

			// colExportDoc
			colExportDoc = new DataGridViewColumn(cellCheck);
			colExportDoc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colExportDoc.DataPropertyName = "EXPORT";
			dgvModelDocument.Columns.Add(colExportDoc);

			// Dictionary Grid
			dgvModelDictionary.Columns.Clear();
			dgvModelDictionary.AutoGenerateColumns = false;
			dgvModelDictionary.AllowUserToAddRows = false;
			dgvModelDictionary.AllowUserToResizeRows = false;
			dgvModelDictionary.RowHeadersWidth = 24;
			dgvModelDictionary.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

			// ColumnDescription
			DataGridViewColumn columnDescriptionDict;
			columnDescriptionDict = new DataGridViewColumn(cellText);
			columnDescriptionDict.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			columnDescriptionDict.Width = dgvModelDocument.Width * 50 / 100;
			columnDescriptionDict.ReadOnly = true;
			columnDescriptionDict.HeaderText = "Справочник";
			columnDescriptionDict.DataPropertyName = "DOC_NAME";
			dgvModelDictionary.Columns.Add(columnDescriptionDict);

			// colExportDict
			colExportDict = new DataGridViewColumn(cellCheck);
			colExportDict.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colExportDict.DataPropertyName = "EXPORT";
			dgvModelDictionary.Columns.Add(colExportDict);

			// colImportDict
			colImportDict = new DataGridViewColumn(cellCheck);
			colImportDict.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colImportDict.DataPropertyName = "IMPORT";
			dgvModelDictionary.Columns.Add(colImportDict);

			// Rest Grid
			dgvModelRest.Columns.Clear();
			dgvModelRest.AutoGenerateColumns = false;
			dgvModelRest.AllowUserToAddRows = false;
			dgvModelRest.AllowUserToResizeRows = false;
			dgvModelRest.RowHeadersWidth = 24;
			dgvModelRest.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

			// ColumnDescription
			DataGridViewColumn columnDescriptionRest;
			columnDescriptionRest = new DataGridViewColumn(cellText);
			columnDescriptionRest.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			columnDescriptionRest.Width = dgvModelDocument.Width * 50 / 100;
			columnDescriptionRest.ReadOnly = true;
			columnDescriptionRest.HeaderText = "Аптека";
			columnDescriptionRest.DataPropertyName = "NAME";
			dgvModelRest.Columns.Add(columnDescriptionRest);

			// colImportRest
			DataGridViewColumn colImportRest;
			colImportRest = new DataGridViewColumn(cellCheck);
			colImportRest.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colImportRest.HeaderText = "Импорт";
			colImportRest.DataPropertyName = "IMPORT_REST";
			dgvModelRest.Columns.Add(colImportRest);

			// Показываем в моделе документов то что надо
			if (editObject.IS_SELF) {
				colImportDict.Visible = false;
				labelAccessPointImport.Text = "Точка доступа для импорта справочников";
				labelAccessPointExport.Text = "Точка доступа для экспорта справочников";
			}

			// Показываем в моделе справочников то что надо
			if (!editObject.IS_SELF) {
				colExportDict.Visible = false;
				labelAccessPointImport.Text = "Точка доступа для импорта документов";
				labelAccessPointExport.Text = "Точка доступа для экспорта документов";
			}

			// Если мы не центр, а участник работает в модели ЦЕНТР, скрываем номер ожидаемой сессии справочников (NEXT_IMPORT_SESSION_DCT)
			if (!Replication_BL.ReplConfigSelfIsCenter() && editObject.EXPORT_MODEL == "CENTER") {
				labelTextNextSessionDct.Visible = false;
				textNextSessionDct.Visible = false;
			}

		}

		/// <summary>
		/// Привязка объекта модели к окну редактирования объекта контрагента.
		/// </summary>
		private void Object2Control() {

			/// 1. Контрагент
			var row = bl.LoadContractor(editObject.ID_CONTRACTOR_GLOBAL);
			pluginContractor.SetValues(row);

			/// 2. Глобальный код
			textGlobalCode.Text = editObject.GLOBAL_CODE;

			/// 3. Активно
			checkActive.Checked = editObject.IS_ACTIVE;

			// номер ожидаемой сессии
			textNextSessionDoc.Text = editObject.NEXT_IMPORT_SESSION.ToString();

			// кол-во генерируемых сессий за раз
			textCreateSessionCount.Text = editObject.CREATE_SESSION_COUNT.ToString();

			// номер ожидаемой сессии справочников
			textNextSessionDct.Text = editObject.NEXT_IMPORT_SESSION_DCT.ToString();
			
			// кол-во элементов в сессии документов и справочников
			textSessionItemCountDoc.Text = editObject.SESSION_ITEM_COUNT_DOC.ToString();
			textSessionItemCountDct.Text = editObject.SESSION_ITEM_COUNT_DCT.ToString();

			// рассылать изменения другим участникам
			checkBroadcastChangesFromPeriferia.Checked = editObject.BROADCAST_CHANGES_FROM_PERIFERIA;

			// выгружать остатки
			checkBoxExportRest.Checked = editObject.EXPORT_REST;

			// не выгружать справочники
			checkBoxDctNotNeedExport.Checked = editObject.DCT_NOT_NEED_EXPORT;

			// The "Additional" tab is removed here for every participant and added back further
			// down only for the own participant. The error settings can therefore be edited only
			// when IS_SELF is true.
			tcSettings.TabPages.Remove(tpAdditional);

			// номер последней выгруженной сессии справочников для всех
			if (editObject.LAST_EXPORT_SESSION_DCT_FOR_ALL == 0)
				textLastExportSessionDctForAll.Text = null;
			else
				textLastExportSessionDctForAll.Text = editObject.LAST_EXPORT_SESSION_DCT_FOR_ALL.ToString();

			// номер последней загруженной сессии справочников для всех
			if (editObject.LAST_IMPORT_SESSION_DCT_FOR_ALL == 0)
				textLastImportSessionDctForAll.Text = null;
			else
				textLastImportSessionDctForAll.Text = editObject.LAST_IMPORT_SESSION_DCT_FOR_ALL.ToString();

			// delta is the height of whichever panel gets hidden. The settings tab shrinks by it,
			// and the model tabs move up and grow by the same amount. With panelNotSelf at 58,
			// tcSettings goes from 308 to 250, and tabControlReplModel moves from 363 to 305 and
			// grows from 206 to 264.
			int delta = 0;
			// Both panels are placed at the same Top, so the one left visible sits where panelSelf
			// starts and no gap is left above it.
			panelNotSelf.Top = panelSelf.Top;
			// Для своего участника
			if (editObject.IS_SELF) {
				panelSelf.Visible = true;
				panelNotSelf.Visible = false;
				delta = panelNotSelf.Height;
				tcSettings.TabPages.Add(tpAdditional);

				// Точки доступа для выгрузки ошибок
				ucAccessPointError.Code = editObject.ErrorSettings.AP_ERROR;
				ucAccessPointCriticalError.Code = editObject.ErrorSettings.AP_CRITICAL_ERROR;
				nbCriticalErrorDays.Value = editObject.ErrorSettings.CRITICAL_ERROR_DAYS;
				tbLocalRepFolder.Text = editObject.ErrorSettings.LOCAL_REPOSITORY_FOLDER;
			}

			// Для не своего участника
			else {
				panelSelf.Visible = false;
				panelNotSelf.Visible = true;
				delta = panelSelf.Height;
			}

			// Корректируем верхнюю панельку с точками доступа и кол-во элементов в сессии
			tcSettings.Height = tcSettings.Height - delta;
			tabControlReplModel.Top = tabControlReplModel.Top - delta;
			tabControlReplModel.Height = tabControlReplModel.Height + delta;

			// текстбокс и лейбл - номер последней загруженной справочной сессии для всех
			// показываем только если не центр
			bool replConfigSelfIsCenter = Replication_BL.ReplConfigSelfIsCenter();		// Настроки наша БД - является ЦО, надо рассылать изменения
			// The "last imported for all" box is shown only when this database is not the center.
			textLastImportSessionDctForAll.Visible = !replConfigSelfIsCenter;
			labeltextLastImportSessionDctForAll.Visible = !replConfigSelfIsCenter;

			// Флажок "Рассылать изменения другим участникам"
			// Если мы ЦО, видим галку "Рассылать изменения другим участникам"
			checkBroadcastChangesFromPeriferia.Visible = replConfigSelfIsCenter;
			if (editObject.IS_SELF)
				checkBroadcastChangesFromPeriferia.Text = "Рассылать изменения всем";
			else
				checkBroadcastChangesFromPeriferia.Text = "Рассылать изменения этого участника всем";


			// Чекбокс - справочники для этой БД формируется в ЦО
			checkBoxDctNotNeedExport.Visible = ((!editObject.IS_SELF && (replConfigSelfIsCenter != false)) || (editObject.IS_SELF && (!replConfigSelfIsCenter)) );												

			// модели
			if (!string.IsNullOrEmpty(editObject.AP_IMPORT))
				accessPointImport.SetCode(editObject.AP_IMPORT);

			if (!string.IsNullOrEmpty(editObject.AP_EXPORT))
				accessPointExport.SetCode(editObject.AP_EXPORT);

			if (!string.IsNullOrEmpty(editObject.AP_REST))
				accessPointRest.SetCode(editObject.AP_REST);
	
			// модель обмена
			foreach (EExportModel item in EExportModel.List) {
				if (editObject.EXPORT_MODEL == item.Code) {
					comboExportModel.SelectedItem = item;
					break;
				}
			}

			// Тип транспорта
			comboTransportType.SelectedItem = (from x in TransportTypeList where x.TRANSPORT_TYPE == editObject.TRANSPORT_TYPE select x.NAME).FirstOrDefault();

		}

		/// <summary>
		/// Перенос данных из компонентов формы в объект редактирования.
		/// </summary>
		private void Control2Object() {

			/// 1. Контрагент
			editObject.ID_CONTRACTOR_GLOBAL = pluginContractor.RowItem.Guid;

			/// 2. Глобальный код
			editObject.GLOBAL_CODE = textGlobalCode.Text.Trim();

			/// 3. Активно
			editObject.IS_ACTIVE = checkActive.Checked;

			/// 4. Точки доступа
			editObject.AP_IMPORT = accessPointImport.Code;
			editObject.AP_EXPORT = accessPointExport.Code;

			// Номер ожидаемой сессии документов
			editObject.NEXT_IMPORT_SESSION = Utils.GetInt(textNextSessionDoc.Text);

			// Номер ожидаемой сессии справочников
			editObject.NEXT_IMPORT_SESSION_DCT = Utils.GetInt(textNextSessionDct.Text);
			
			// модель экспорта документов - по умолчанию ПЕРИФЕРИЯ
			editObject.EXPORT_MODEL = "PERIFERIA";

			// кол-во генерируемых сессий за один раз
			editObject.CREATE_SESSION_COUNT = Utils.GetInt(textCreateSessionCount.Text);
			
			// Последняя выгруженная сессия справочников для всех
			editObject.LAST_EXPORT_SESSION_DCT_FOR_ALL = Utils.GetInt(textLastExportSessionDctForAll.Text);

			// Последняя загруженная сессия справочников для всех
			editObject.LAST_IMPORT_SESSION_DCT_FOR_ALL = Utils.GetInt(textLastImportSessionDctForAll.Text);
		
			// кол-во элементов в сессии документов и справочников
			editObject.SESSION_ITEM_COUNT_DOC = Utils.GetInt(textSessionItemCountDoc.Text);
			editObject.SESSION_ITEM_COUNT_DCT = Utils.GetInt(textSessionItemCountDct.Text);

			// рассылать изменения другим участникам
			editObject.BROADCAST_CHANGES_FROM_PERIFERIA = checkBroadcastChangesFromPeriferia.Checked;

			// точка доступа для остатков
			editObject.AP_REST = accessPointRest.Code;

			// выгружать остатки
			editObject.EXPORT_REST = checkBoxExportRest.Checked;

			// не выгружать справочники
			editObject.DCT_NOT_NEED_EXPORT = checkBoxDctNotNeedExport.Checked;

			// Точка доступа для выгрузки ошибок
			editObject.ErrorSettings.AP_ERROR = ucAccessPointError.Code;
			editObject.ErrorSettings.AP_CRITICAL_ERROR = ucAccessPointCriticalError.Code;
			editObject.ErrorSettings.CRITICAL_ERROR_DAYS = (int)nbCriticalErrorDays.Value;
			editObject.ErrorSettings.LOCAL_REPOSITORY_FOLDER = tbLocalRepFolder.Text;

			/// 5. Модели 
			// модель экспорта данных
			EExportModel item = comboExportModel.SelectedItem as EExportModel;
			if (item != null) {
				editObject.EXPORT_MODEL = item.Code;
			}

			// Тип транспорта
			editObject.TRANSPORT_TYPE = (from x in TransportTypeList where x.NAME == (string)comboTransportType.SelectedItem select x.TRANSPORT_TYPE).FirstOrDefault();
		}

		
		/// <summary>
		/// Конечная валидация объекта
		/// </summary>
		/// <returns></returns>
		private bool ValidateObject() {

			// контрагент должен быть заполнен
			if (editObject.ID_CONTRACTOR_GLOBAL == Guid.Empty) {
				ReplicationLib.ReplLog.ShowInfo("Не выбран контрагент");
				return false;
			}

			// глобальный код должен быть заполнен
			string r = editObject.ValidateGlobalCode();
			if (r != null) {
				textGlobalCode.Focus();
				ReplicationLib.ReplLog.ShowInfo(r);
				return false;
			}

			//Контроль на заполненность обязательных полей для своего учатника
			if (editObject.IS_SELF) {
				if (editObject.SESSION_ITEM_COUNT_DOC == 0) {
					ReplicationLib.ReplLog.ShowInfo("Не задано кол-во элементов в сессии документов!");
					return false;
				}

				if (editObject.SESSION_ITEM_COUNT_DCT == 0) {
					ReplicationLib.ReplLog.ShowInfo("Не задано кол-во элементов в сессии справочников!");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Закрыть окно с сохранением данных.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e) {
			
			//Очитывем данные из формы
			Control2Object();

			if (ValidateObject()) {
				try {
					Replication_BL replBL = new Replication_BL(true);
					string message = String.Empty;
					// The R_CH lock is taken before Save. If it is refused, the dialog stays open
					// with the edits still in editObject, and the user sees the returned message.
					if (replBL.GetReplicationLock(EReplicationLockResource.R_CH, out message) == false) {
						MessageBox.Show(message, "Репликация", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					//Сохраняем изменения в модели
					bl.Save(editObject);
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				catch (Exception ex) {
					//Exception report
					ReplicationLib.ReplLog.Exception(ex);
					System.Diagnostics.Trace.WriteLine(ex.ToString());
				}
				finally {
					// This release and close also run when GetReplicationLock returned false or an
					// exception was thrown, since both exits go through the finally block.
					ReplicationConnection.ReleaseAppLock(EReplicationLockResource.R_CH);
					ReplicationConnection.CloseConnection(EReplicationLockResource.R_CH);
				}
			}
		}

		/// <summary>
		/// Закрыть окно без сохранения данных.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Space writes one value into every selected bool cell. That value is the inverse of the
		/// first bool cell in SelectedCells order, which keeps mixed selections consistent. Cells
		/// that are not bool are skipped.
		/// </summary>
		private void InvertValues() {
			int count = 0;
			bool value = true;
			try {
				// This cast holds because ProcessCmdKey calls here only when ActiveControl is one
				// of the three grids.
				DataGridView dgv = (DataGridView)this.ActiveControl;
				foreach (DataGridViewCell cell in dgv.SelectedCells) {
					if (cell.Value is bool) {
						if (count++ == 0 && cell.Value is bool) {
							value = !((bool)cell.Value);
						}
						cell.Value = value;
					}
				}
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}

		}

		#region Методы перекрытые для обработки нажати клавиш
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if (keyData == Keys.Space) {
				if (this.ActiveControl == dgvModelDocument || this.ActiveControl == dgvModelDictionary || this.ActiveControl == dgvModelRest) {
					InvertValues();
					// Returning true keeps Space from reaching the grid after the values have been
					// inverted.
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void dataGridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			//Выберать все ячейки
			if (e.Control && e.KeyCode == Keys.A)
				dgvModelDocument.SelectAll();
		}

		#endregion Методы перекрытые для обработки нажати клавиш

		/// <summary>
		/// Обновление заголовков в гридвью.
		/// </summary>
		public void RefreshForm() {

			// модель документов
			if (colImportDoc != null && colExportDoc != null) {

				//Глоб код экспорта и импорта
				string code = this.editObject.GLOBAL_CODE;

				colImportDoc.HeaderText = string.Format("Импорт из {0}", code);
				colExportDoc.HeaderText = string.Format("Экспорт в {0}", code);
			}

			// модель словарей
			if (colImportDict != null && colExportDict != null) {
				colImportDict.HeaderText = string.Format("Импорт");
				colExportDict.HeaderText = string.Format("Экспорт");
			}
		}

		/// <summary>
		/// Событие смены глобального кода
		/// </summary>
		private void textGlobalCode_TextChanged(object sender, EventArgs e) {
			//событие возникает при инициализации формы (это не надо, поэтому ждем окончания инициализации) 
			if (initCompletad == false)
				return;
			// Control2Object copies every field, not only the global code, before the grid headers
			// are redrawn.
			Control2Object();		//перебиндим модель на изменения
			RefreshForm();			//и перерисовываем грид
		}

		private void pluginContractor_ValueChanged() {
			this.textContragentGlobal.Text = this.pluginContractor.RowItem.Guid.ToString();
		}

		private void textLastExportSessionDctForAll_TextChanged(object sender, EventArgs e) {
		}

		private void ReplConfigForm_Load(object sender, EventArgs e) {
			
		}

		private void tpAdditional_Click(object sender, EventArgs e) {

		}

		/// <summary>
		/// Выбор папки для локального хранилища
		/// </summary>		
		private void bLocalRepFolder_Click(object sender, EventArgs e) {
			using (var fbd = new FolderBrowserDialog()) {
				if (fbd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					return;

				tbLocalRepFolder.Text = fbd.SelectedPath;
				// The folder is written straight into ErrorSettings as well as the box.
				// Control2Object overwrites it from the box on save anyway.
				this.editObject.ErrorSettings.LOCAL_REPOSITORY_FOLDER = tbLocalRepFolder.Text;
			}


		}

	}
}
