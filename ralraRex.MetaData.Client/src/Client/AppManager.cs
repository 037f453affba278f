/*
 * Ties the client together as static state. The metadata store and the database store are created
 * on first use. The button table is built once from the metadata store and dropped whenever that
 * store is replaced. A registry maps each open window to the code it was opened under. Execute
 * goes from a code to a plugin description, a permission check, and an existing or new registered
 * window; without a description it falls back to a plugin module row. The document methods switch
 * a document between SAVE and DEL in one UPDATE and raise an error when the current state does not
 * match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Каркас клиента: хранилища метаданных, главное окно и его дочерние окна, открытие форм
    /// плагинов и подключаемых модулей по коду.
    /// </summary>
    public static class AppManager
    {
        private static MetaStoreXml_BL metaStoreBl;
        private static LocalMetaStore_BL localStoreBl;
        /// <summary>
        /// Built lazily by MetaButtons; null means it must be rebuilt from the current metadata
        /// store.
        /// </summary>
        private static Hashtable metaButtons;
        private static string licenseText;
        /// <summary>
        /// Maps each registered window to its code, with an empty string for none; every access
        /// locks the dictionary itself, and a window leaves it when it closes.
        /// </summary>
        private static readonly Dictionary<Form, string> forms = new Dictionary<Form, string>();

        /// <summary>
        /// Классам MetaData.Core, стоящим ниже клиента, - загрузчик форм плагинов и база программы.
        /// </summary>
        static AppManager()
        {
            // The lambda calls GetPluginView on each use, so every form it opens loads its plugin
            // description from the current metadata store.
            ralraRex.MetaData.Core.MetaGe.TableEditorControl.PluginViewLoader = code => GetPluginView(code);
            // A data service that is already set is kept; one is created only when none was set
            // before this class is first used.
            if (Utils.DataService == null)
                Utils.DataService = new DataService_BL();
        }

        #region Метаданные

        /// <summary>Хранилище метаданных программы (файл).</summary>
        public static MetaStoreXml_BL MetaStoreBl
        {
            get
            {
                if (metaStoreBl == null)
                    metaStoreBl = new MetaStoreXml_BL();
                return metaStoreBl;
            }
            set
            {
                metaStoreBl = value;
                // The button table was built from the old store, so it is dropped here and rebuilt
                // from the new store on the next read of MetaButtons.
                metaButtons = null;
            }
        }

        /// <summary>Интерфейсы пользователей, заведённые в базе.</summary>
        public static LocalMetaStore_BL LocalStoreBl
        {
            get
            {
                if (localStoreBl == null)
                    localStoreBl = new LocalMetaStore_BL();
                return localStoreBl;
            }
            set { localStoreBl = value; }
        }

        /// <summary>
        /// Параметры приложения из хранилища метаданных; нет их - новые, ещё не записанные.
        /// </summary>
        public static MetaApplication MetaApplication
        {
            get
            {
                // The first Application object in the store wins; the new object returned when
                // there is none is not stored here, so changes made to it are not kept by this
                // getter.
                foreach (MetaTypedObject item in MetaStoreBl.LoadList(EMetaType.Application))
                {
                    MetaApplication application = item as MetaApplication;
                    if (application != null)
                        return application;
                }
                return new MetaApplication();
            }
        }

        /// <summary>Все объекты хранилища метаданных.</summary>
        public static List<MetaTypedObject> MetaObjects
        {
            get { return MetaStoreBl.MetaObjects(); }
        }

        /// <summary>Кнопки и картинки всех наборов кнопок по коду кнопки.</summary>
        public static Hashtable MetaButtons
        {
            get
            {
                if (metaButtons == null)
                {
                    // Codes are compared ignoring case, so ButtonImage("Save") and
                    // ButtonImage("SAVE") find the same button.
                    Hashtable buttons = new Hashtable(StringComparer.OrdinalIgnoreCase);
                    foreach (MetaTypedObject item in MetaStoreBl.LoadList(EMetaType.ButtonGroup))
                    {
                        MetaButtonGroup group = item as MetaButtonGroup;
                        if (group == null)
                            continue;
                        foreach (MetaButton button in group.MetaButtons)
                        {
                            // Buttons without a code are skipped; when two buttons share a code,
                            // the one met later in the store replaces the earlier one.
                            if (!string.IsNullOrEmpty(button.Mnemocode))
                                buttons[button.Mnemocode] = button;
                        }
                    }
                    // The field is assigned only after the loop, so a reader never gets a
                    // half-filled table.
                    metaButtons = buttons;
                }
                return metaButtons;
            }
        }

        /// <summary>Картинка кнопки с кодом code; null, если её нет.</summary>
        public static Image ButtonImage(string code)
        {
            if (string.IsNullOrEmpty(code))
                return null;
            // The Hashtable indexer gives null for a missing key, so an unknown code yields null
            // rather than an exception.
            MetaButton button = MetaButtons[code] as MetaButton;
            return button == null ? null : button.Image;
        }

        /// <summary>Описание формы плагина с кодом code; нет такого - исключение.</summary>
        public static MetaPlugin LoadPlugin(string code)
        {
            // A null result and an object of another type both count as not found.
            MetaPlugin plugin = MetaStoreBl.LoadByCode(code, typeof(MetaPlugin)) as MetaPlugin;
            if (plugin == null)
                throw new InvalidOperationException(string.Format("Не найдено описание плагина {0}", code));
            return plugin;
        }

        #endregion

        #region Формы плагинов

        /// <summary>Форма плагина с кодом code (ещё не показанная).</summary>
        public static PluginFormView GetPluginView(string code)
        {
            return new PluginFormView(LoadPlugin(code));
        }

        /// <summary>Форма плагина с кодом code на базе connectionString.</summary>
        public static PluginFormView GetPluginView(string code, string connectionString)
        {
            // The form gets its own DataService_BL built on connectionString.
            return new PluginFormView(LoadPlugin(code), new DataService_BL(connectionString));
        }

        /// <summary>Форма плагина с кодом code, принадлежащая окну owner.</summary>
        public static PluginFormView GetPluginView(string code, Form owner)
        {
            PluginFormView view = GetPluginView(code);
            // The form is owned by owner but not shown here; showing it is left to the caller.
            view.Owner = owner;
            view.StartPosition = FormStartPosition.CenterParent;
            return view;
        }

        /// <summary>
        /// Может ли пользователь открыть форму плагина с кодом code; нет прав - SecurityException.
        /// </summary>
        public static void CheckOpenPermission(string code)
        {
            CheckOpenPermission(LoadPlugin(code));
        }

        private static void CheckOpenPermission(MetaPlugin plugin)
        {
            // With no security context there is no signed-in user, and opening is refused without
            // asking for any permission.
            ISecurityContext context = SecurityContextEx.Context;
            if (context == null)
                throw new SecurityException("Пользователь не вошёл в программу");
            // Permission is asked for the Open event on this plugin's id; a false answer becomes a
            // SecurityException naming the plugin.
            if (!context.TryPermission(plugin.Id, "0", EnumValueAttribute.Get(EventPermission.Open)))
                throw new SecurityException(string.Format("Недостаточно прав для открытия формы \"{0}\"", plugin));
        }

        /// <summary>
        /// Открывает по коду форму плагина окном программы (kind = Add - сразу создание строки,
        /// Find - поиск в таблице) или, если описания формы нет, запускает подключаемый модуль из
        /// таблицы PLUGIN.
        /// </summary>
        public static void Execute(string code, EFormKind kind)
        {
            // Unlike LoadPlugin, a missing description is not an error here: the code is then
            // looked up as a plugin module row.
            MetaPlugin plugin = MetaStoreBl.LoadByCode(code, typeof(MetaPlugin)) as MetaPlugin;
            if (plugin == null)
            {
                PLUGIN row = PluginLoader.Find(code);
                if (row == null)
                    throw new InvalidOperationException(string.Format("Не найден плагин {0}", code));
                // A module run this way gets no permission check, no window registration and none
                // of the kind actions below.
                PluginLoader.Run(row);
                return;
            }
            // Permission is checked before looking for an open window, so even reactivating an
            // already open form needs the right.
            CheckOpenPermission(plugin);
            // An open window registered under the same code, ignoring case, is reused; if that
            // window is not a PluginFormView, it counts as none and a new form is opened.
            PluginFormView view = FindChildForm(code) as PluginFormView;
            if (view == null)
            {
                view = new PluginFormView(plugin);
                // Registered before Show, so that with an MDI main window it opens as its child
                // and later calls with the same code find it.
                RegisterForm(view, code);
                view.Show();
            }
            else
                view.Activate();
            // Forms without a grid are only opened or activated; Add and Find need a grid.
            GridController grid = view.Grid();
            if (grid == null)
                return;
            // Any other kind leaves the grid as it is.
            if (kind == EFormKind.Add)
                grid.ExecuteAction(EActionPluginGrid.Create);
            else if (kind == EFormKind.Find)
                grid.GridView.ShowFindPanel();
        }

        #endregion

        #region Окна программы

        /// <summary>Главное окно программы; null, пока его нет.</summary>
        public static ClientMainForm ClientMainForm { get; internal set; }

        /// <summary>Строка о лицензии в строке состояния главного окна.</summary>
        public static string LicenseText
        {
            get { return licenseText; }
            set
            {
                licenseText = value;
                ClientMainForm main = ClientMainForm;
                // The text is kept even without a main window; the window gets it only when one is
                // open.
                if (main != null && !main.IsDisposed)
                    main.LicenseText = value;
            }
        }

        public static void RegisterForm(Form form)
        {
            // Registered with an empty code, so FindChildForm with a non-empty code never returns
            // this window.
            RegisterForm(form, string.Empty);
        }

        /// <summary>
        /// Делает форму окном главного окна программы под кодом code (по нему окно находит
        /// FindChildForm).
        /// </summary>
        public static void RegisterForm(Form form, string code)
        {
            if (form == null)
                throw new ArgumentNullException("form");
            ClientMainForm main = ClientMainForm;
            // Only non-modal forms other than the main window become MDI children, and only while
            // the main window is open and is an MDI container.
            if (main != null && !main.IsDisposed && main.IsMdiContainer && form != main && !form.Modal)
                form.MdiParent = main;
            // A null code is stored as empty; registering the same form again replaces its code.
            lock (forms)
                forms[form] = code ?? string.Empty;
            form.FormClosed += OnRegisteredFormClosed;
        }

        private static void OnRegisteredFormClosed(object sender, FormClosedEventArgs e)
        {
            Form form = (Form)sender;
            // The closed window leaves the registry, so FindChildForm and GetMdiChildren no longer
            // see it through the registry.
            form.FormClosed -= OnRegisteredFormClosed;
            lock (forms)
                forms.Remove(form);
        }

        /// <summary>Открытое окно, зарегистрированное под кодом code; null, если его нет.</summary>
        public static Form FindChildForm(string code)
        {
            return FindChildForm(form =>
            {
                string formCode;
                // Windows outside the registry, such as unregistered MDI children, get a null
                // code, so they match only when code itself is null.
                lock (forms)
                    forms.TryGetValue(form, out formCode);
                return string.Equals(formCode, code, StringComparison.OrdinalIgnoreCase);
            });
        }

        /// <summary>Первое открытое окно программы, для которого match истинно.</summary>
        public static Form FindChildForm(Func<Form, bool> match)
        {
            foreach (Form form in GetMdiChildren())
            {
                // Disposed windows are passed over; the first match in GetMdiChildren order is
                // returned, with registered windows ahead of unregistered MDI children.
                if (!form.IsDisposed && match(form))
                    return form;
            }
            return null;
        }

        /// <summary>Открытые окна программы.</summary>
        public static Form[] GetMdiChildren()
        {
            List<Form> list = new List<Form>();
            // The keys are copied under the lock, so the loop and any match callback run without
            // holding it.
            lock (forms)
                list.AddRange(forms.Keys);
            ClientMainForm main = ClientMainForm;
            if (main != null && !main.IsDisposed)
            {
                foreach (Form child in main.MdiChildren)
                {
                    // MDI children that were never registered are added too, each only once.
                    if (!list.Contains(child))
                        list.Add(child);
                }
            }
            return list.ToArray();
        }

        public static Form GetActiveMdiChild()
        {
            ClientMainForm main = ClientMainForm;
            // Null when there is no open main window or no active child.
            return main == null || main.IsDisposed ? null : main.ActiveMdiChild;
        }

        /// <summary>Элементы главного окна (пусто, если его нет).</summary>
        public static IEnumerable<Control> GetClientMainFormControls()
        {
            List<Control> list = new List<Control>();
            ClientMainForm main = ClientMainForm;
            if (main != null && !main.IsDisposed)
            {
                // A new list is returned, so later changes to the main window's control collection
                // do not change the result.
                foreach (Control control in main.Controls)
                    list.Add(control);
            }
            return list;
        }

        /// <summary>
        /// Масштаб таблиц из системной опции SCALE_FACTOR: Item1 - масштаб задан и отличен от 1.
        /// </summary>
        public static Tuple<bool, float> GetScaleFactor()
        {
            // Example: "1.25" is read by the current culture when it uses a dot, otherwise through
            // the invariant fallback, and gives (true, 1.25); "1.0005" gives (false, 1.0005),
            // because a factor within 0.001 of 1 counts as unscaled.
            string value = SysOptionCached.GetValue("SCALE_FACTOR");
            float factor;
            // Empty, unreadable, zero or negative values all mean no scaling: (false, 1).
            if (string.IsNullOrEmpty(value)
                || !(float.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out factor)
                     || float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out factor))
                || factor <= 0)
                return Tuple.Create(false, 1f);
            return Tuple.Create(Math.Abs(factor - 1f) > 0.001f, factor);
        }

        /// <summary>
        /// Меняет картинку команды code главного окна на картинку состояния, которое вернёт state
        /// (кнопка с кодом "code_состояние" из наборов кнопок).
        /// </summary>
        public static void ChangeImageToolStripItem(Func<Enum> state, string code)
        {
            ClientMainForm main = ClientMainForm;
            if (main == null || main.IsDisposed)
                return;
            // The state is read only while a main window is open; its enum name forms the key, so
            // code "Print" with state Off looks up "Print_Off".
            Enum value = state();
            // Falls back to the plain image of code, and to null, meaning no image, when that is
            // missing too.
            Image image = ButtonImage(string.Format("{0}_{1}", code, value)) ?? ButtonImage(code);
            main.UpdateItems(code, item => item.Image = image);
        }

        /// <summary>
        /// Показывает команду code главного окна серой, если gray вернёт true, иначе - обычной.
        /// </summary>
        public static void GrayScaleToolStripItem(Func<bool> gray, string code)
        {
            ClientMainForm main = ClientMainForm;
            if (main == null || main.IsDisposed)
                return;
            // gray is called once, and the same answer is applied to every item UpdateItems passes
            // for code.
            bool isGray = gray();
            main.UpdateItems(code, item => main.SetGray(item, isGray));
        }

        #endregion

        #region Документы

        /// <summary>
        /// Table names are written into the SQL text, where a parameter cannot stand, so only plain
        /// identifiers of letters, digits and underscores that do not start with a digit are let
        /// through.
        /// </summary>
        private static readonly Regex TableName = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>
        /// Помечает документ таблицы tableName удалённым (сохранённый документ получает состояние
        /// DEL).
        /// </summary>
        public static void DeleteMark(string tableName, long id)
        {
            // Only a document in SAVE changes; a document in any other state leaves the table as
            // it is and makes SetDocumentState throw.
            SetDocumentState(tableName, id, "SAVE", "DEL");
        }

        /// <summary>Восстанавливает помеченный удалённым документ (состояние SAVE).</summary>
        public static void DeleteRestore(string tableName, long id)
        {
            SetDocumentState(tableName, id, "DEL", "SAVE");
        }

        private static void SetDocumentState(string tableName, long id, string from, string to)
        {
            if (tableName == null || !TableName.IsMatch(tableName))
                throw new ArgumentException("Неверное имя таблицы документа", "tableName");
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(Param("@ID", id));
            parameters.Add(Param("@FROM", from));
            parameters.Add(Param("@TO", to));
            // The key column is ID_ plus the table name, so table INVOICE is keyed by ID_INVOICE;
            // the current state in WHERE makes the change conditional, and @@ROWCOUNT returns how
            // many rows changed.
            string query = string.Format(@"UPDATE [{0}] SET DOCUMENT_STATE = @TO, DATE_MODIFIED = GETDATE()
WHERE [ID_{0}] = @ID AND DOCUMENT_STATE = @FROM
SELECT @@ROWCOUNT", tableName);
            IDataService dataService = new DataService_BL();
            // Zero rows means the id is missing or the document is not in the from state; both
            // cases give the same message, chosen by the target state.
            if (Utils.GetScalar(dataService.Execute(query, parameters)) == 0)
                throw new InvalidOperationException(to == "DEL"
                    ? "Пометить удалённым можно только сохранённый документ"
                    : "Восстановить можно только документ, помеченный удалённым");
        }

        private static MetaParameter Param(string name, object value)
        {
            MetaParameter parameter = new MetaParameter();
            parameter.Name = name;
            parameter.Type = EDbType.Object;
            // Every parameter gets EDbType.Object, whatever the type of its value, long and string
            // alike.
            parameter.Value2 = value;
            return parameter;
        }

        #endregion
    }
}
