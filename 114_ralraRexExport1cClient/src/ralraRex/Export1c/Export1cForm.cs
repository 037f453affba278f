/*
 * Collects export settings for 1C and writes the results of a stored procedure into DBF files in a
 * chosen folder. Load restores the folder, the radio-button choice, the extra settings and the
 * three selection lists from registry keys that start with the form's type name, and OnFormClosed
 * writes them back under the same keys. The Report and Dictionaries buttons set three shared
 * fields (progress title, procedure name, XML parameters) and then call DoExport. DoExport runs
 * Export on a progress dialog's worker. Export calls SqlData, reads the first result table as a
 * column schema through GetDbfTables, and writes each later result table into its own DBF file.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DataAccess;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Client.Core;
using OptionsEx = ralraRex.Client.Core.OptionsEx;

namespace ralraRex.Export1c
{
    /// <summary>
    /// Параметры отчета
    /// </summary>
    public partial class Export1cForm : Form
    {
        #region Поля
        /// <summary>
        /// Gives SqlData its connection string and runs the TABLE_DATA query in LoadTableData.
        /// </summary>
        private DataService_BL dataService = new DataService_BL();
        /// <summary>
        /// These three fields are set by the button handlers just before DoExport and read by
        /// Export and SqlData on the worker, so they must hold the current export's values before
        /// each DoExport call.
        /// </summary>
        private string xmlParam = string.Empty;
        private string sqlProc = string.Empty;
        private string prefix = string.Empty;
        #endregion

        #region Конструктор
        public Export1cForm()
        {
            // Covers every property of the form that carries DefaultValueAttribute, inherited Form
            // properties included. Here that gives PrefixDefault its default title.
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(this))
            {
                DefaultValueAttribute myAttribute = (DefaultValueAttribute)descriptor.Attributes[typeof(DefaultValueAttribute)];

                if (myAttribute != null)
                {
                    descriptor.SetValue(this, myAttribute.Value);
                }
            }
            // Set after the attribute loop, so the property starts as the plugin's default
            // procedure name; a caller can replace it before Report is pressed.
            CustomSqlProcExport1C = Export1cPlugin.Default1cProcedureName;

            InitializeComponent();

            // Runs after InitializeComponent because period only exists once the designer code has
            // built it. The default range is from midnight on the first day of the current month
            // up to now.
            period.DateTo = DateTime.Now;
            period.DateFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
        }

        #endregion

        #region Методы

        /// <summary>
        /// Загрузить данные таблиц
        /// </summary>
        private void LoadTableData()
        {
            // The key equals GetPrefix() + "Documents", the key OnFormClosed saves to, so the two
            // stay in step only while GetPrefix keeps returning the type name plus an underscore.
            string savedIds = Utils.RegistryLoad(this.GetType().Name + "_Documents", null);
            if ((savedIds == null) || (savedIds.Trim() == "")) return;
            string[] parts = savedIds.Split(';');

            // Loads the whole TABLE_DATA table once. Each saved id is then matched against it by
            // string, so restored items keep their saved order and ids no longer present are
            // dropped.
            string sql = string.Format("SELECT * FROM TABLE_DATA");
            using (DataSet ds = dataService.Execute(sql))
            {
                foreach (string part in parts)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        if (Utils.GetString(row["ID_TABLE_DATA"]) == part)
                        {
                            this.documents.AddRowItem(new MetaData.Client.DataRowItem(
                                Utils.GetLong(row["ID_TABLE_DATA"]),
                                Guid.Empty,
                                Utils.GetString(row["NAME"]),
                                Utils.GetString(row["DESCRIPTION"])
                                ));
                            // Stops at the first matching row, so each saved id adds at most one
                            // item.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Загрузить данные контроля UCPluginMultiSelect
        /// </summary>
        /// <param name="key"></param>
        /// <param name="ucPluginMultiSelect"></param>
        private void LoadUCPluginMultiSelect(string key, UCPluginMultiSelect ucPluginMultiSelect)
        {
            // Reads a semicolon-separated id list. For "12;x;0;7" only 12 and 7 are added, because
            // TryParse leaves id at 0 for "x" and zero ids are skipped.
            string test = Utils.RegistryLoad(key, null);
            if ((test == null) || (test.Trim() == "")) return;
            string[] parts = test.Split(';');
            long id;
            foreach (string part in parts)
            {
                id = 0;
                long.TryParse(part, out id);
                if (id != 0)
                {
                    ucPluginMultiSelect.AddItem(id);
                }
            }
        }

        /// <summary>
        /// Сохранить данные контроля UCPluginMultiSelect
        /// </summary>
        /// <param name="key"></param>
        /// <param name="ucPluginMultiSelect"></param>
        private void SaveUCPluginMultiSelect(string key, UCPluginMultiSelect ucPluginMultiSelect)
        {
            // Builds ids joined by ";" with no trailing separator, for example "12;7". An empty
            // list saves an empty string, which LoadUCPluginMultiSelect treats as nothing to
            // restore.
            StringBuilder sb = new StringBuilder("");
            foreach (DataRowItem dataRowItem in ucPluginMultiSelect.Items)
            {
                if (sb.Length > 0)
                {
                    sb.Append(";");
                }
                sb.Append(dataRowItem.Id.ToString());
            }
            Utils.RegistrySave(key, sb.ToString());
        }

        #endregion

        #region Обработка событий формы

        /// <summary>
        /// Событие загрузки формы
        /// </summary>
        private void Export1cForm_Load(object sender, EventArgs e)
        {
            // Each restored setting below uses the same key its counterpart in OnFormClosed
            // writes.
            string prefixKey = GetPrefix();
            this.textPath.Value = Utils.RegistryLoad((prefixKey + "Path"), null);
            // A radio button ends up checked only when "1" was stored. With no saved values both
            // end up unchecked, so Xml adds neither stores nor contractors. Setting Checked fires
            // rbUseStore_CheckedChanged, which enables or disables the matching lists.
            this.rbUseStore.Checked = Utils.RegistryLoad((prefixKey + "rbUseStore"), null) == "1" ? true : false;
            this.rbUseContractor.Checked = Utils.RegistryLoad((prefixKey + "rbUseContractor"), null) == "1" ? true : false;
            this.userControlSettings.LoadFromRegistry(prefixKey);
            // The client config's EXPORT_DIRECTORY is used only when the registry gives no path.
            if (string.IsNullOrEmpty(this.textPath.Value))
            {
                this.textPath.Value = OptionsEx.ClientConfig.GetString("EXPORT_DIRECTORY");
            }
            LoadUCPluginMultiSelect(prefixKey + "Stores", this.stores);
            LoadTableData();
            LoadUCPluginMultiSelect(prefixKey + "Contractors", this.contractors);
        }

        /// <summary>
        /// Получить префикс
        /// </summary>
        /// <returns></returns>
        private string GetPrefix()
        {
            return this.GetType().Name + "_";
        }



        /// <summary>
        /// Событие закрытия формы
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The base handler runs first; the settings are then saved whatever way the form was
            // closed.
            base.OnFormClosed(e);
            string prefixKey = GetPrefix();
            Utils.RegistrySave(prefixKey + "Path", this.textPath.Value);
            Utils.RegistrySave(prefixKey + "rbUseStore", this.rbUseStore.Checked ? "1" : "0");
            Utils.RegistrySave(prefixKey + "rbUseContractor", this.rbUseContractor.Checked ? "1" : "0");
            this.userControlSettings.Save2Registry(prefixKey);
            SaveUCPluginMultiSelect(prefixKey + "Stores", this.stores);
            SaveUCPluginMultiSelect(prefixKey + "Documents", this.documents);
            SaveUCPluginMultiSelect(prefixKey + "Contractors", this.contractors);
        }

        /// <summary>
        /// Код параметров
        /// </summary>
        public string Xml()
        {
            // Produces a root "XML" element with optional DATE_FROM and DATE_TO as four-digit
            // year, two-digit month and two-digit day with no separators. One
            // TABLE_DATA/ID_TABLE_DATA child is added per selected document type, then store or
            // contractor children, then whatever userControlSettings appends.
            XmlDocument xml = new XmlDocument();
            XmlNode root = xml.CreateNode(XmlNodeType.Element, "XML", "");
            xml.AppendChild(root);

            // A date equal to DateTime.MinValue is treated as unset and left out of the XML.
            if (this.period.DateFrom > DateTime.MinValue)
            {
                Utils.AddNode(root, "DATE_FROM", this.period.DateFrom.ToString("yyyyMMdd"));
            }
            if (this.period.DateTo > DateTime.MinValue)
            {
                Utils.AddNode(root, "DATE_TO", this.period.DateTo.ToString("yyyyMMdd"));
            }
            foreach (DataRowItem item in this.documents.Items)
            {
                XmlNode table = Utils.AddNode(root, "TABLE_DATA", "");
                Utils.AddNode(table, "ID_TABLE_DATA", item.Id);
            }
            // Stores and contractors are added only when their radio button is checked, so an
            // unchecked list is left out even if it has items.
            if (this.rbUseStore.Checked)
            {
                foreach (DataRowItem item in this.stores.Items)
                {
                    XmlNode store = Utils.AddNode(root, "STORE", "");
                    Utils.AddNode(store, "ID_STORE", item.Id);
                }
            }
            if (this.rbUseContractor.Checked)
            {
                foreach (DataRowItem item in this.contractors.Items)
                {
                    XmlNode contractor = Utils.AddNode(root, "CONTRACTOR", "");
                    Utils.AddNode(contractor, "ID_CONTRACTOR", item.Id);
                }
            }
            this.userControlSettings.Xml(root);
            // Returns the XML as a string; SqlData passes it to the procedure.
            return xml.InnerXml;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Проверка контролов
        /// </summary>
        private bool ValidControl()
        {
            if ((textPath.Value == null) || (textPath.Value.Trim() == ""))
            {
                Logger.ShowMessage("Не выбран каталог экспорта !", 0, MessageBoxIcon.Error);
                textPath.Focus();
                return false;
            }

            // Equal start and end dates pass; only a start later than the end is refused.
            if (period.DateFrom > period.DateTo)
            {
                Logger.ShowMessage("Дата начала периода не может быть позднее его окончания !", 0, MessageBoxIcon.Error);
                period.Focus();
                return false;
            }

            return true;
        }

        #endregion

        #region Обработка событий контролов
        private void TablePath_ButtonClick(object sender, System.EventArgs e)
        {
            using (FolderBrowserDialog form = new FolderBrowserDialog())
            {
                // A cancelled dialog leaves the current path unchanged.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    this.textPath.Value = form.SelectedPath;
                }
            }
        }

        private void ButtonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void ButtonReport_Click(object sender, System.EventArgs e)
        {
            // The three fields must be set before DoExport, because Export reads them later from
            // the worker.
            if (!ValidControl()) return;
            prefix = this.PrefixDefault;
            sqlProc = this.CustomSqlProcExport1C;
            xmlParam = this.Xml();
            this.DoExport();
        }

        /// <summary>
        /// Запускаем экспорт
        /// </summary>
        private void DoExport()
        {
            using (ProgressDialog ui = new ProgressDialog())
            {
                // prefix becomes the dialog title. The success message appears only when the
                // dialog reports no error after it closes.
                ui.Init(prefix, true, true, new object[0]);
                ui.DoWork += new DoWorkEventHandler(OnExport);
                ui.ShowDialog(this);
                if (ui.Error == null)
                {
                    Logger.ShowMessage("Перенос данных успешно завершен !", 0, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Событие для записи файлов в отдельном потоке
        /// </summary>
        private void OnExport(object sender, DoWorkEventArgs e)
        {
            // Runs on the BackgroundWorker that the progress dialog raises DoWork on; the sender
            // is used to report per-row progress.
            Export((BackgroundWorker)sender);
        }

        private void ButtonDictionary_Click(object sender, System.EventArgs e)
        {
            // All three dictionary exports share one XML built from the current settings. Each
            // DoExport shows its own modal progress dialog, and nothing here checks one export's
            // result before starting the next.
            if (!ValidControl()) return;
            xmlParam = this.Xml();
            // Выгрузка справочника контрагентов
            prefix = "Выгрузка справочника контрагентов";
            sqlProc = "USP_EXPORT_1C_CONTR_LST";
            this.DoExport();
            // Выгрузка справочника типов документов
            prefix = "Выгрузка справочника документов";
            sqlProc = "USP_EXPORT_1C_OPER_LST";
            this.DoExport();
            // Выгрузка справочника складов
            prefix = "Выгрузка справочника складов";
            sqlProc = "USP_EXPORT_1C_STORE_LST";
            this.DoExport();
        }

        private void documents_BeforePluginShow(object sender, CancelEventArgs e)
        {
            // Sets the picker grid's @FILTER before it opens, so the row with ID_TABLE_DATA 15 is
            // not offered for selection.
            this.documents.PluginContol.Grid(0).SetParameterValue("@FILTER", "AND ID_TABLE_DATA<>15");
        }
        #endregion

        #region Экспорт в dbf

        private void Export(BackgroundWorker bw)
        {
            try
            {
                Logger.Info(string.Format("Используется процедура экспорта в 1С {0}", sqlProc));
                using (DataSet ds = SqlData())
                {
                    // Result table 0 is the schema and tables from index 1 on are the data. A
                    // result with three tables (schema, A, B) writes A through tables[0] and B
                    // through tables[1].
                    if (ds.Tables.Count < 1) throw new Exception("Нет данных для экспорта !");
                    DbfTable[] tables = GetDbfTables(ds.Tables[0]);
                    if ((tables == null) || (tables.Length < 1)) throw new Exception("Нет данных для экспорта !");
                    foreach (DataTable table in ds.Tables)
                    {
                        // The schema table and empty data tables are skipped. The mapping is
                        // positional, so an empty table still uses up its DbfTable entry and no
                        // file is written for it.
                        if ((table.Rows.Count < 1) || (ds.Tables.IndexOf(table) < 1)) continue;
                        int i = ds.Tables.IndexOf(table) - 1;
                        string name = tables[i].FileName;
                        // The check is case-sensitive, so a name ending in ".DBF" still gets
                        // ".dbf" appended.
                        if (!name.EndsWith(".dbf"))
                        {
                            name += ".dbf";
                        }
                        name = Path.Combine(textPath.Value, name);
                        // The export folder is created if it is missing, so a typed path that does
                        // not exist yet still works.
                        if (!Directory.Exists(textPath.Value))
                        {
                            Directory.CreateDirectory(textPath.Value);
                        }
                        tables[i].Create(name);
                        using (System.Data.OleDb.OleDbConnection cnn = tables[i].Open(name))
                        {
                            // The code page is set from the DOS option in userControlSettings
                            // before any rows are inserted.
                            Client.DbfUtils.SetDbfDos(name, userControlSettings.CheckDOS() ? Client.EDbfCodePage.DOS : Client.EDbfCodePage.Windows);
                            foreach (DataRow dr in table.Rows)
                            {

                                // A failed insert stops the export and reports the 1-based row
                                // number. Rows already written to this file and earlier files
                                // remain.
                                if (!tables[i].Insert(cnn, dr))
                                {
                                    throw new Exception(string.Format("Ошибка при выгрузке строки № {0}", table.Rows.IndexOf(dr) + 1));
                                }
                                // Progress is reported per row as a percentage of the current
                                // table plus a message such as "Выгрузка в "name.dbf": 3 из 10",
                                // using the generic word when prefix is empty.
                                bw.ReportProgress(
                                    ProgressDialog.GetPercent(table.Rows.IndexOf(dr) + 1, table.Rows.Count),
                                    string.Format("{0} в \"{1}\": {2} из {3}", string.IsNullOrEmpty(prefix) ? "Выгрузка" : prefix, Path.GetFileName(name), table.Rows.IndexOf(dr) + 1, table.Rows.Count));
                            }
                        }
                    }
                }
                Logger.Info("Экспорт данных в 1С успешно завершен");
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown, so it leaves the worker instead of
                // being handled here.
                Logger.Error("Ошибка экспорта данных в 1С");
                Logger.Error(ex.Message);
                throw;
            }
        }

        private DataSet SqlData()
        {
            // Runs sqlProc as a stored procedure. The XML goes in as one NText parameter whose
            // name is set to an empty string.
            using (System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(dataService.ConnectionString))
            {
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sqlProc, cnn))
                {
                    if (xmlParam != null)
                    {
                        System.Data.SqlClient.SqlParameter p = new System.Data.SqlClient.SqlParameter();
                        p.SqlDbType = SqlDbType.NText;
                        p.Value = xmlParam;
                        cmd.Parameters.Add(p);
                        cmd.Parameters[cmd.Parameters.Count - 1].ParameterName = "";
                    }
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    using (System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(cmd))
                    {
                        // CommandTimeout is in seconds, so 36000 allows the procedure up to 10
                        // hours.
                        cmd.CommandTimeout = 36000;
                        DataSet ds = new DataSet();
                        // The adapter fills every result set returned into ds; Export relies on
                        // its table order. The caller disposes the returned DataSet.
                        cnn.Open();
                        adapter.Fill(ds);
                        return ds;
                    }
                }
            }
        }

        /// <summary>
        /// Получить массив структур таблиц из вьюхи
        /// IN: tab.Rows[i]["TABLE_NAME"] - название таблицы
        /// IN: tab.Rows[i]["COLUMN_NAME"] - название столбца
        /// IN: tab.Rows[i]["TYPE_NAME"] - тип столбца SQL
        /// IN: tab.Rows[i]["LENGTH"] - максимальная длина символьного поля
        /// IN: tab.Rows[i]["PRECISION"] - максимальная длина числового поля
        /// IN: tab.Rows[i]["SCALE"] - количество знаков после запятой в числовом поле
        /// </summary>
        /// <param name="tab">Таблица</param>
        /// <returns>Список структур таблиц</returns>
        /// 
        private DbfTable[] GetDbfTables(DataTable tab)
        {
            // A null, empty or columnless schema gives null, which Export reports as no data.
            if ((tab == null) || (tab.Rows.Count < 1) || (tab.Columns.Count < 1)) return null;
            List<DbfTable> list = new List<DbfTable>();
            string tableName = "";
            foreach (DataRow row in tab.Rows)
            {
                // A new DbfTable starts each time TABLE_NAME differs from the previous row. The
                // schema rows must therefore be grouped by table in the same order as the data
                // result sets; a name that reappears after another name starts a second entry.
                if (tableName != Utils.GetString(row["TABLE_NAME"]))
                {
                    DbfTable dt = new DbfTable();
                    dt.FileName = Utils.GetString(row["TABLE_NAME"]);
                    tableName = dt.FileName;
                    list.Add(dt);
                }
                switch (Utils.GetString(row["TYPE_NAME"]).ToLower())
                {
                    case "smalldatetime":
                    case "datetime":
                        list[list.Count - 1].Columns.Add(new DbfColumnDate(Utils.GetString(row["COLUMN_NAME"])));
                        break;
                    // A GUID's text form is 36 characters, so it is stored as a 36-character text
                    // field.
                    case "uniqueidentifier":
                        list[list.Count - 1].Columns.Add(new DbfColumnChar(Utils.GetString(row["COLUMN_NAME"]), 36));
                        break;
                    case "char":
                    case "nchar":
                    case "varchar":
                    case "nvarchar":
                        list[list.Count - 1].Columns.Add(new DbfColumnChar(Utils.GetString(row["COLUMN_NAME"]), Utils.GetInt(row["LENGTH"])));
                        break;
                    // Any type not listed above, bit and money included, becomes a numeric field
                    // sized from PRECISION and SCALE.
                    default:
                        list[list.Count - 1].Columns.Add(new DbfColumnNum(Utils.GetString(row["COLUMN_NAME"]), Utils.GetInt(row["PRECISION"]), Utils.GetInt(row["SCALE"])));
                        break;
                }
            }
            return list.ToArray();
        }

        #endregion

        /// <summary>
        /// Both radio buttons use this handler, so each list is enabled only while its own radio
        /// button is checked.
        /// </summary>
        private void rbUseStore_CheckedChanged(object sender, EventArgs e)
        {
            this.stores.Enabled = this.rbUseStore.Checked;
            this.contractors.Enabled = this.rbUseContractor.Checked;
        }

        /// <summary>
        /// Applied by the attribute loop in the constructor; ButtonReport_Click copies it into
        /// prefix as the progress title.
        /// </summary>
        [DefaultValue("Выгрузка товарного отчета")]
        public string PrefixDefault { get; set; }
        public string CustomSqlProcExport1C { get; set; }

    }
}
