/*
 * Starts the WinForms client. It applies Russian culture and a skin, and continues only on a
 * listed machine or where the GarroNex install is present. It then connects the update host
 * client, checks the license and logs the user in, compares program and database versions, and
 * builds the IoC container. Next it hides menu items by plugin, center role, permission and
 * license, and runs the main form. An assembly-load handler tracks the newest product assembly
 * date, which two lock-sharing timers recheck against license support along with the license
 * itself. Helper SQL reads or creates the own contractor, its self replication config and its
 * "CLIENT" group membership.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Mongo;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.CommonEx.UpdatePlan;
using ralraRex.CommonEx.Widgets;
using ralraRex.Hosts;
using ralraRex.Hosts.HostClient;
using ralraRex.Kiz.ErrorNotify;
using ralraRex.Kiz.Presentations.TracePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Logging;
using ralraRex.MetaData.ReplicationInfo;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.Server;
using ralraRex.News.Client;
using ralraRex.GarroNex.Business;
using ralraRex.Rest;
using ralraRex.Service;
using ralraRex.Client;
using MugenInjection;
using MugenInjection.Core;
using MugenInjection.Interface;
using AppManager = ralraRex.MetaData.Client.AppManager;

namespace ralraRex.MetaTest
{
    /// <summary>
    /// Landmark class for simple winforms application startup.
    /// </summary>
    static class AppStart
    {
        #region Основной метод приложения
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
	        // Subscribed before anything else loads so that MaxLoadedAssemblyDate sees every
	        // ralraRex assembly, including those pulled in by the startup steps below.
	        AppDomain.CurrentDomain.AssemblyLoad += DomainAssemblyLoad;

            // The same culture is used for UI resources and for formatting, so messages and the
            // dd.MM.yyyy date in the window title follow Russian conventions.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU");
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // The skin is applied before any form or message box is created, so every window on
            // this thread picks it up.
            SkinManagerEx skinManager = new SkinManagerEx();
            skinManager.ApplyDefaultSkinForUIThread();

            var pnAllowedMachineNames = new List<string> { "DEVHOST-01", "DEVHOST-02" };

            // The machine name is upper-cased before the lookup, so the upper-case list entries
            // match in any case; otherwise the GarroNex install check must pass, and if neither
            // holds Main returns with no message.
            if (!pnAllowedMachineNames.Contains(Environment.MachineName.ToUpper())
                && !GarroNexInstallManager.IsInstalled())
                return;

            // Logging is configured and the custom database target registered before anything
            // below can write a log entry.
            Logger.CheckLogConfig("NLog.config");
            Logger.RegisterTarget("DbUserLog", typeof(DbUserLogTarget));

            // The singleton is taken outside the try block so the catch blocks can use it and the
            // finally block can dispose it.
            var _hostClient = prinoTo2LicensedUpdateHostClient2.Instance;

            try
            {
	            // Because Connect and the license reload run before the global handlers are
	            // attached, their failures reach the catch blocks at the end of Main instead.
	            _hostClient.Connect();
                LicenseChecker.ReloadLicenseFile();
                // Both handlers only log; with a ThreadException handler attached, WinForms keeps
                // running after an exception on the UI thread.
                System.Windows.Forms.Application.ThreadException += Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException += ApplicationException;

                bool createdNew;
                // The named mutex detects a second running instance; the question defaults to No,
                // and answering No ends startup.
                var mutex = new Mutex(true, "ralraRex.Client.exe", out createdNew);

                if (!createdNew && MessageBox.Show("Приложение уже запущено. Продолжить?",
                    "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;

                // A missing AssemblyDateAttribute gives DateTime.MinValue as the program date.
                var attr = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyDateAttribute)) as AssemblyDateAttribute;
                var programDate = attr != null ? attr.AssemblyDate : DateTime.MinValue;

                // Item1 is true when license support has expired for this build date; Main then
                // returns before login.
                var licenceChecked = LicenseChecker.IsLicenseSupportExpired(programDate, true, false);

                if (licenceChecked.Item1)
                    return;

                // A later connection change restarts the application through the handler below.
                ConnectionUtils.ConnectionChangedEventHandler += ConnectionUtils_ConnectionChangedEventHandler;

                // Login may throw SecurityExceptionCancelLogin, which the catch block below
                // swallows so the exit button closes quietly.
                SecurityContextEx.Context = new SqlSecurityContext();
                SecurityContextEx.Context.Login();

                // A locked synchronization flag aborts startup; the matching catch block shows the
                // update progress form.
                if (GlobalFlag_BL.Instatnce.CheckLocked(GlobalFlagType.SynchronizationFlag))
                    throw new UpdateInProgressException();

                // Runs only after Login, because it needs the logged-in user's GUID.
                new RestoreReserveController().Restore(SecurityContextEx.USER_GUID);

                #region Реализация проверки лицензии
                try
                {
                    // A registration failure shows the exception text and ends startup.
                    LicenseChecker.RegisterLicense(true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Проверка лицензии", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (!LicenseChecker.CheckLicense())
                    return;
                #endregion

                // The effective version is the last patch when patches exist, otherwise the base
                // version; for example base 5.0 with patches [5.0.1, 5.0.2] gives 5.0.2.
                var appVersionFile = _hostClient.Version;
                var programVersion = appVersionFile.Patches.Length == 0
                    ? appVersionFile.Version
                    : appVersionFile.Patches[appVersionFile.Patches.Length - 1];

                LicenseChecker.Start();

                // Each argument is lower-cased before comparing, so "/IV" also skips the database
                // version comparison.
                if (!ExistsArgument(args, "/iv"))
                {
                    var dbVersionFile = DbVersionUtils.GetDbVersion();
                    var dbVersion = dbVersionFile.Patches.Length == 0
                        ? dbVersionFile.Version
                        : dbVersionFile.Patches[dbVersionFile.Patches.Length - 1];
                    // Only the VersionNumber values are compared, and a mismatch only warns: the
                    // user may go on.
                    if (programVersion.VersionNumber != dbVersion.VersionNumber)
                    {
                        var versionNotEquals = string.Format("Несовпадение версии программы {0}\r\nи версии БД {1}", programVersion.VersionNumber, dbVersion.VersionNumber);
                        var dialogResult = MessageBox.Show(string.Format("{0}\r\nПродолжить запуск приложения?", versionNotEquals),
                            "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.No)
                            return;
                    }
                }

                //Отобразить новости при старте приложения.
                var newsReadForm = new NewsReadForm();
                newsReadForm.ShowUnreadNews();

	            // настройки IoC контейнера
	            var injectionSettings = new DefaultInjectorSetting
	            {
		            //автоматическое сканирование и загрузка сборок отключены
		            IsAutoScanAssembly = false,
		            IsAutoLoadModuleEnabled = false,
		            ThrowErrorIfNotLoadAssembly = false
	            };

	            // The container must exist before the Get calls below; automatic assembly scanning
	            // is off, so only ChangeLogModule registrations are available.
	            ContainerLocator.Container = new MugenInjector(injectionSettings, new ChangeLogModule());

                var changeLogConfig = ContainerLocator.Container.Get<IChangeLogConfiguration>();
                // The logger is disposed right after its self test by the using statement.
                if (changeLogConfig.SelfTest)
                {
                    using (IChangeLogger logger = ContainerLocator.Container.Get<IChangeLogger>())
                        logger.SelfTest();
                }

                // The interface is passed by ref through the updaters in turn; the helpers shown
                // here only ever set Visible to false, so an item hidden by one is never shown
                // again by a later one.
                var mui = SecurityContextEx.UserInterface;

                // Обновляем видимость пунктов меню которые относятся к GarroNex-плагину
                GarroNexMenuUpdater.UpdateMenu(ref mui);
                //Обновляем видимость пунктов меню для ЦО
                UpdateCoMenu(ref mui);
                UpdateMenuAccordingUserRole(ref mui);

                UpdateMenuAccordingToLicense(ref mui);

                // The form is built from the already trimmed interface, so hidden items never
                // appear.
                var form = new ClientMainForm();
                form.InitializeForm(mui);

                var appVersion = programVersion.Date;
                // The title shows the effective version, plus " от " and the date only when that
                // date is not MinValue.
                var titleText = string.Format("F3 TAIL {0}{1}", programVersion.VersionNumber, appVersion == DateTime.MinValue ? string.Empty : string.Format(" от {0:dd.MM.yyyy}", appVersion));
                form.Text = titleText;
                form.StatusEsText = AppStart.GetEsContractorSelfStatusText();

                // The closing handler asks for confirmation before the window may close.
                form.Closing += ClientMainForm_Closing;

                // Server messages from the host client are routed to a controller bound to the
                // main form.
                var _serverCommandController = new ServerCommandMessageController(form);
                _hostClient.OnServerMessage += _serverCommandController.OnServerCommand;

                // The first assembly-date check and license check run before the timers, so
                // problems surface at startup rather than after the first tick.
                CheckUnlicensedAssemblyLoadByDate();//#10168
                CheckLicense();

                RefreshLicenseText();

                //Запускаем таймер на проверку лицензии
                var _licenceTimer = new System.Threading.Timer(LicenseTimer);
                // First tick after 60 seconds, then every 60 seconds; each tick reruns
                // CheckLicense.
                var licenceTimerSpan = new TimeSpan(0, 0, 60);
                _licenceTimer.Change(licenceTimerSpan, licenceTimerSpan);

                var _licenceExpireTimer = new System.Threading.Timer(LicenseExpireTimer);
                // 1440 × 60 seconds is 86,400 seconds, so the assembly-date check repeats once
                // every 24 hours.
                var licenceExpireTimerSpan = new TimeSpan(0, 0, 1440 * 60);
                _licenceExpireTimer.Change(licenceExpireTimerSpan, licenceExpireTimerSpan);

                ServiceUtils.SendLicenseInfo();

                // Two application timers are created and registered in the shared Timers instance.
                Timers.Instance.Set(Timers.Create(Timers.RevaluationRequestNew));
                Timers.Instance.Set(Timers.Create(Timers.RevaluationOptPrice));
                // Оповещение о неотработанных автоматических актах переоценки (016, константа
                // NOTIFY_ABOUT_UNPROC_ACT_REVALUATION_AUTO): сообщение в строке состояния главного окна.
                ActRevaluation2Notify.NotifySender.Run();

                //Запуск плагина для вызова виджетов.
                if (Utils.GetBool(ConfigurationManager.AppSettings["WidgetAutoStart"]))
                {
                    // The widgets plugin starts only when the WidgetAutoStart app setting reads as
                    // true.
                    var widgetsModule = new WidgetsPluginModule();
                    widgetsModule.Execute();
                }
                
                // Stops the license checker that LicenseChecker.Start began, once the message loop
                // ends.
                Application.ApplicationExit += (obj, e) =>
                {
                    LicenseChecker.Stop(null);
                };

                // Запуск GarroNex-рабочего места, если включена настройка запуска при старте
                if (!LicenseChecker.TryModuleLicensed(LicensedModules.ExternalFlow)
                    && CommonEx.SysOption.GetValue("RUN_GARRONEX_ON_START") == "1")
                {
	                // The GarroNex workplace starts only when the ExternalFlow module is not
	                // licensed and the system option equals "1".
	                var garroNexPlugin = new GarroNexLauncher(true, string.Empty);
	                garroNexPlugin.Start(true);
                }

                // SynchronizationContext.Current is read here, after forms exist on the UI thread,
                // so the tracer can post back to that thread.
                EfMessageBoxTracer.Run(SynchronizationContext.Current, form);
                
                // Blocks until the main form closes; the exit handler and finally block run
                // afterwards.
                Application.Run(form);
            }
            catch (SecurityExceptionCancelLogin)
            {
                // На форме авторизации нажата кнопка "Выход"
            }
            catch (UpdateInProgressException)
            {
                // The dialog owns no host connection of its own; pressing OK starts the updater
                // through the same host client.
                using (var form = new UpdateProgressForm(_hostClient))
                    if (form.ShowDialog() == DialogResult.OK)
                        _hostClient.StartUpdater();
            }
            catch (OldVersionException)
            {
                // The cast uses "as", so a host client of another type is passed on as null.
                Application.Run(new PrepareUpdateApplicationContext(_hostClient as UserInteractiveUpdateHostClient));
            }
            catch (Exception e)
            {
                // Any other startup failure is only logged; the user sees no message.
                Logger.Exception(e);//Запись в лог
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns.
                _hostClient.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Newest AssemblyDate among loaded product assemblies; it stays MinValue until such an
        /// assembly with the attribute loads, and it never decreases.
        /// </summary>
        private static DateTime MaxLoadedAssemblyDate = DateTime.MinValue;

        private static void DomainAssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
	        var assembly = args.LoadedAssembly;
	        // Only assemblies whose full name starts with "ralraRex." in any case are tracked.
	        if (!assembly.FullName.StartsWith("ralraRex.", StringComparison.InvariantCultureIgnoreCase))
		        return;

			// The attribute type is looked up by name inside the loaded assembly itself, not taken
			// from the shared AssemblyDateAttribute type.
			var atType = assembly.GetType("AssemblyDateAttribute");
	        Attribute atr = Attribute.GetCustomAttribute(assembly, atType);
	        var dateProperty = atType.GetProperty("AssemblyDate");
	        // An assembly without the attribute counts as MinValue, so it cannot raise the
	        // maximum.
	        var date = (atr == null) ? DateTime.MinValue : (DateTime)dateProperty.GetValueFast(atr);
	        if (date > MaxLoadedAssemblyDate)
		        MaxLoadedAssemblyDate = date;
		}

        /// <summary>
        /// Holds the newest assembly date that has already passed the support check.
        /// </summary>
        private static DateTime CheckedAssemblyDate = DateTime.MinValue;
        private static void CheckUnlicensedAssemblyLoadByDate()
        {
	        if (CheckedAssemblyDate > MaxLoadedAssemblyDate)
		        return;

	        // The newest loaded assembly date is checked against license support; if expired,
	        // Application.Exit closes the forms and the recorded date stays unchanged.
	        var licenceChecked = LicenseChecker.IsLicenseSupportExpired(MaxLoadedAssemblyDate, true, false);

	        if (licenceChecked.Item1)
	        {
		        Application.Exit();
		        return;
	        }
	        CheckedAssemblyDate = MaxLoadedAssemblyDate;
        }

        /// <summary>
        /// With ExternalFlow licensed, ZDR_ORDERS items are hidden; without it, PRICE_PREORDER
        /// items are hidden, so for a given license result only one of the two kinds stays visible.
        /// </summary>
        private static void UpdateMenuAccordingToLicense(ref MetaUserInterface userInterface)
        {
            foreach (var item in userInterface.MenuItems)
            {
                if (item.PluginCode == "ZDR_ORDERS" && LicenseChecker.TryModuleLicensed(LicensedModules.ExternalFlow))
                    item.Visible = false;
                if (item.PluginCode == "PRICE_PREORDER" && !LicenseChecker.TryModuleLicensed(LicensedModules.ExternalFlow))
                    item.Visible = false;
            }
        }
 
        /// <summary>
        /// Обновляем пунктов меню в зависимости от роли пользователя.
        /// </summary>
        /// <param name="metaUserInterface"></param>
        private static void UpdateMenuAccordingUserRole(ref MetaUserInterface metaUserInterface)
        {
            // The item matching this mnemocode, compared upper-cased, is hidden unless the user
            // holds the permission named by the three identifiers.
            foreach (var item in metaUserInterface.MenuItems)
            {
                //#10128
                if (item.Mnemocode != null && item.Mnemocode.ToUpperInvariant() == "9BD6A6C9-1C58-4FE7-AF56-46D785DED824")
                    if (!SecurityContextEx.Context.TryPermission("c6dbfc23-43eb-4508-afae-dcd90d1bf5ce", "0", "2d8d3739-923c-4b62-86e3-0b321fc0a44b"))
                        item.Visible = false;
            }
        }

        /// <summary>
        /// Обновляем видимость пунктов меню для ЦО
        /// </summary>
        /// <param name="metaUserInterface"></param>
        private static void UpdateCoMenu(ref MetaUserInterface metaUserInterface)
        {
            // The center keeps every item; all other sites lose the items listed below.
            if (ReplicationInfo.IsReplConfigSelfIsCenter())
                return;

            // An item is hidden by the fixed mnemocode, compared lower-cased, or by one of four
            // plugin codes, which are compared case-sensitively.
            foreach (var item in metaUserInterface.MenuItems)
            {
                if (item.Mnemocode != null && item.Mnemocode.ToLowerInvariant() == "40325504-ce72-4d53-a95a-a037f92b82f2")
                {
                    item.Visible = false;
                }
                else if (item.PluginCode == "REGIONS")
                {
                    item.Visible = false;
                }
                else if (item.PluginCode == "DELIVERY_POINTS")
                {
                    item.Visible = false;
                }
                else if (item.PluginCode == "P_LIST_TYPE")
                {
                    item.Visible = false;
                }
                else if (item.PluginCode == "P_LIST")
                {
                    item.Visible = false;
                }                
            }

            // Toolbar buttons follow exactly the same hiding rules as menu items.
            foreach (var button in metaUserInterface.ToolBarButtons)
            {
                if (button.Mnemocode != null && button.Mnemocode.ToLowerInvariant() == "40325504-ce72-4d53-a95a-a037f92b82f2")
                {
                    button.Visible = false;
                }
                else if (button.PluginCode == "REGIONS")
                {
                    button.Visible = false;
                }
                else if (button.PluginCode == "DELIVERY_POINTS")
                {
                    button.Visible = false;
                }
                else if (button.PluginCode == "P_LIST_TYPE")
                {
                    button.Visible = false;
                }
                else if (button.PluginCode == "P_LIST")
                {
                    button.Visible = false;
                }

            }
        }

        private static void ConnectionUtils_ConnectionChangedEventHandler(string connectionString)
        {
            // Restart launches a new instance, and Environment.Exit then ends this process at once
            // with exit code 0.
            Application.Restart();
            Environment.Exit(0);
        }
       
        private static bool ExistsArgument(string[] args, string key)
        {
            // Each argument is lower-cased but the key is not, so the key must be passed in lower
            // case to match.
            foreach (var arg in args)
                if (arg.ToLower() == key)
                    return true; 

            return false;
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs ex)
        {
            Logger.Exception(ex.Exception);
        }

        private static void ApplicationException(object sender, UnhandledExceptionEventArgs ex)
        {
            // An exception object that is not an Exception is ignored.
            var exception = ex.ExceptionObject as Exception;
            if (exception != null)
            {
                Logger.Exception(exception);
            }
        }

        #region Техническое
        /// <summary>
        /// Локер, который не дает возможности обнулить лицензию пока она проверяется
        /// </summary>
        private static object licenceTimerLocker = new object();

        /// <summary>
        /// Подтверждение выхода из приложения
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ClientMainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel is set first, so any answer other than Yes keeps the window open.
            e.Cancel = true;
            var result = MessageBox.Show("Завершить работу программы?", "Предупреждение",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Holds the one row returned by GetSelf; its property names equal the column aliases in
        /// that query, which is how SqlLoaderEx fills them.
        /// </summary>
        internal class ContractorSelf
        {
            /// <summary>
            /// ID_CONTRACTOR
            /// </summary>
            public long ID_CONTRACTOR { get; set; }
            /// <summary>
            /// GLOBAL_CODE
            /// </summary>
            public string GLOBAL_CODE { get; set; }
            /// <summary>
            /// ID_CONTRACTOR_GLOBAL
            /// </summary>
            public Guid ID_CONTRACTOR_GLOBAL { get; set; }
            /// <summary>
            /// NAME
            /// </summary>
            public string NAME { get; set; }
            /// <summary>
            /// PREFIX
            /// </summary>
            public string PREFIX { get; set; }
            /// <summary>
            /// SUFFIX
            /// </summary>
            public string SUFFIX { get; set; }
        }

        public static void RefreshLicenseText()
        {
            try
            {
                // The text changes only when the own contractor is found; any exception is logged
                // and the previous text is kept.
                var self = GetSelf();
                var lic = LicenseChecker.License;
                
                if (self != null)
                {
                    // The result reads "<license owner>, код <global code>".
                    AppManager.LicenseText = string.Format("{0}, код {1}", lic.CustomerOwner, self.GLOBAL_CODE);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex);
            }
        }

        /// <summary>Формирует строку из префикса, названия, суффикса</summary>
        private static string LicenseName(string prefix, string customerOwner, string suffix)
        {
            // Empty parts add no spaces; for example prefix "A", owner "B" and an empty suffix
            // give "A B", the same form the UpdateOwner SQL builds with ISNULL.
            var pr = string.IsNullOrEmpty(prefix) ? string.Empty : string.Format("{0} ", prefix);
            var sf = string.IsNullOrEmpty(suffix) ? string.Empty : string.Format(" {0}", suffix);
            return string.Format("{0}{1}{2}", pr, customerOwner, sf);
        }

        public static void CheckLicense()
        {
            try
            {
                if (LicenseChecker.CheckLicense())
                {
                    var self = GetSelf();
                    var lic = LicenseChecker.License;
                    
                    // If there is no own contractor, or its name differs from the license owner's
                    // expected name, the database is rewritten and a message is shown.
                    if (self == null ||
                        self.NAME != LicenseName(self.PREFIX, lic.CustomerOwner, self.SUFFIX))
                    {
                        UpdateOwner();

                        LicenseChecker.ShowMessage("Текуший контрагент установлен по лицензии\r\nЛицензия выдана: {0}", lic.CustomerOwner);
                    }
                    // self was read before UpdateOwner ran, so a contractor created just now joins
                    // the group only on a later call, such as the next 60-second tick.
                    if (self != null)
                        UpdateOwnerInGroup(self.ID_CONTRACTOR_GLOBAL);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex);
            }
        }

        /// <summary>
        /// Обновление организации в справочнике аптек
        /// </summary>
        private static void UpdateOwnerInGroup(Guid idContractorGlobal)
        {
            var dataService = new DataService_BL();
            // The script looks up or inserts the system group "CLIENT"; @@ROWCOUNT after the
            // insert tells whether SCOPE_IDENTITY holds the new id. It then restores the group's
            // system flag and undeletes it, adds the own contractor only when not yet a member,
            // and undeletes an existing membership, so repeated runs change nothing.
            string command = @"
                DECLARE @ID_CONTRACTOR_GROUP BIGINT

                SELECT @ID_CONTRACTOR_GROUP = ID_CONTRACTOR_GROUP
                FROM CONTRACTOR_GROUP WHERE MNEMOCODE = 'CLIENT'
                
                INSERT INTO CONTRACTOR_GROUP(
                    MNEMOCODE, NAME, IS_SYSTEM
                )
                SELECT
                    'CLIENT', 'Аптеки', 1
                WHERE NOT EXISTS (SELECT NULL
                                  FROM CONTRACTOR_GROUP
                                  WHERE MNEMOCODE = 'CLIENT')


               IF (@@ROWCOUNT>0) 
                   SET @ID_CONTRACTOR_GROUP = SCOPE_IDENTITY()

               UPDATE CONTRACTOR_GROUP SET
                   DATE_DELETED = NULL,
                   IS_SYSTEM = 1
               WHERE MNEMOCODE = 'CLIENT' 
               AND (DATE_DELETED IS NOT NULL OR IS_SYSTEM <> 1)

               -- включение контрагента МЫ в эту группу
               INSERT INTO CONTRACTOR_2_CONTRACTOR_GROUP(
                   ID_CONTRACTOR_GROUP,
                   ID_CONTRACTOR
               )
               SELECT
                   @ID_CONTRACTOR_GROUP,
                   ID_CONTRACTOR
               FROM CONTRACTOR 
               WHERE ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_GLOBAL
               AND NOT EXISTS (SELECT NULL 
                               FROM CONTRACTOR_2_CONTRACTOR_GROUP 
                               WHERE ID_CONTRACTOR_GROUP = @ID_CONTRACTOR_GROUP
                               AND ID_CONTRACTOR = CONTRACTOR.ID_CONTRACTOR)

               UPDATE C2CG SET
                  C2CG.DATE_DELETED = NULL
               FROM CONTRACTOR_2_CONTRACTOR_GROUP C2CG
               INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR = C2CG.ID_CONTRACTOR
               WHERE ID_CONTRACTOR_GROUP = @ID_CONTRACTOR_GROUP
               AND C.ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_GLOBAL
               AND C2CG.DATE_DELETED IS NOT NULL";


            using (var sqlConnection = new SqlConnection(dataService.ConnectionString))
            {
                using (var sqlCommand = new SqlCommandEx(command, sqlConnection))
                {
                    // The contractor GUID is passed as a typed UniqueIdentifier parameter, not
                    // embedded in the script.
                    sqlCommand.Parameters.Add(new SqlParameter("@ID_CONTRACTOR_GLOBAL", System.Data.SqlDbType.UniqueIdentifier)).Value = idContractorGlobal;
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        public static ContractorSelf GetSelf()
        {
            var dataService = new DataService_BL();
            string command = @"
            IF OBJECT_ID('REPLICATION_CONFIG') IS NOT NULL BEGIN
                SELECT [ID_CONTRACTOR] = C.ID_CONTRACTOR,
                    [GLOBAL_CODE] = EB.GLOBAL_CODE,
                    [ID_CONTRACTOR_GLOBAL] = EB.ID_CONTRACTOR_GLOBAL,
                    [NAME] = C.NAME,
                    [PREFIX] = C.NAME_PREFIX,
                    [SUFFIX] = C.NAME_SUFFIX
                FROM DBO.REPLICATION_CONFIG EB
                INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR_GLOBAL = EB.ID_CONTRACTOR_GLOBAL
                WHERE EB.IS_SELF = 1 AND C.DATE_DELETED IS NULL
            END";
            // Without a REPLICATION_CONFIG table the batch selects nothing, so no table comes back
            // and null is returned.
            var dataSet = dataService.Execute(command);
            if (dataSet.Tables.Count < 1)
                return null;

            SqlLoaderEx<ContractorSelf> sqlLoader = new SqlLoaderEx<ContractorSelf>();
            return sqlLoader.LoadItem(dataSet.Tables[0]);
        }

        //Получает текст пояснения по статусу свяхи с ЕСЭ
        private static string GetEsContractorSelfStatusText()
        {
            var dataService = new DataService_BL();
            
            // The first cell of the first row is the status text; an empty string is returned when
            // no data comes back.
            var table = dataService.Execute("EXEC USP_ES_CONTRACTOR_SELF_STATUSTEXT");
            if (table == null || table.Tables.Count <= 0 || table.Tables[0].Rows.Count <= 0)
                return "";

            return ralraRex.MetaData.Core.Utils.GetString(table.Tables[0].Rows[0][0]);
        }

		// возвращает идентификатор НП, к которому привязана настоящая аптека (или пустую строку)
		private static string GetEsContractorId()
	    {
		    var dataService = new DataService_BL();

		    // The SELECT runs inside EXEC, so it is compiled only after the table and column
		    // checks pass; a missing column yields no result set and an empty string.
		    var table = dataService.Execute("IF OBJECT_ID('DBO.GARRONEX_SETTINGS') IS NOT NULL AND COL_LENGTH('DBO.GARRONEX_SETTINGS', 'IdInstallPoint') IS NOT NULL EXEC('SELECT IdInstallPoint from DBO.GARRONEX_SETTINGS')");
		    if (table == null || table.Tables.Count <= 0 || table.Tables[0].Rows.Count <= 0)
			    return "";

		    return ralraRex.MetaData.Core.Utils.GetString(table.Tables[0].Rows[0][0]);
	    }

        /// <summary>
        /// Таймер просмотра данных лицензии
        /// </summary>
        /// <param name="sender"></param>
        public static void LicenseTimer(object sender)
        {
            // TryEnter does not block: if the other timer or an earlier tick still holds the
            // shared lock, this tick is skipped rather than queued.
            if (!Monitor.TryEnter(licenceTimerLocker))
                return;

            try
            {
                CheckLicense();
            }
            finally
            {
                Monitor.Exit(licenceTimerLocker);
            }
        }

        public static void LicenseExpireTimer(object sender)
        {
            // Shares the lock with LicenseTimer, so the two checks never run at the same time.
            if (!Monitor.TryEnter(licenceTimerLocker))
                return;
            try
            {
	            CheckUnlicensedAssemblyLoadByDate();
            }
            finally
            {
                Monitor.Exit(licenceTimerLocker);
            }
        }

        /// <summary>
        /// Обновление организации в справочнике аптек
        /// </summary>
        public static void UpdateOwner()
        {
            var dataService = new DataService_BL();
            // The script finds the self replication config, otherwise a contractor named prefix +
            // owner + suffix. If none exists it creates one named after the owner; otherwise it
            // renames and undeletes it. It then creates or repairs the self config. The new
            // GLOBAL_CODE is the current time as HHmm: style 121 truncated to 16 characters ends
            // in hh:mi, SUBSTRING 12,5 takes that, and the colon is removed, so 14:35 gives
            // "1435".
            string command = @"
            DECLARE @CONTRACTOR_NAME VARCHAR(255)
            SET @CONTRACTOR_NAME = @CUSTOMER_OWNER

            IF OBJECT_ID('REPLICATION_CONFIG') IS NOT NULL
            BEGIN
                DECLARE @ID_CONTRACTOR_GLOBAL UNIQUEIDENTIFIER
                DECLARE @ID_REPLICATION_CONFIG UNIQUEIDENTIFIER

                -- ЕСТЬ ЛИ В REPLICATION_CONFIG МЫ
                SELECT @ID_CONTRACTOR_GLOBAL = ID_CONTRACTOR_GLOBAL,
                    @ID_REPLICATION_CONFIG = ID_REPLICATION_CONFIG
                FROM REPLICATION_CONFIG WHERE IS_SELF = 1

                IF @ID_CONTRACTOR_GLOBAL IS NULL BEGIN
                    SELECT @ID_CONTRACTOR_GLOBAL = ID_CONTRACTOR_GLOBAL
                    FROM CONTRACTOR WHERE NAME = ISNULL(NAME_PREFIX+' ', '')+@CONTRACTOR_NAME+ISNULL(' '+NAME_SUFFIX, '')
                END

                IF @ID_CONTRACTOR_GLOBAL IS NULL OR NOT EXISTS(SELECT 1 FROM CONTRACTOR 
                    WHERE ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_GLOBAL) BEGIN

                    SET @ID_CONTRACTOR_GLOBAL = NEWID()
                    INSERT INTO CONTRACTOR (ID_CONTRACTOR_GLOBAL, NAME, MNEMOCODE)
                    SELECT @ID_CONTRACTOR_GLOBAL, @CONTRACTOR_NAME, NEWID()
                END
                ELSE BEGIN
                    UPDATE CONTRACTOR SET 
                        NAME = ISNULL(NAME_PREFIX+' ', '')+@CONTRACTOR_NAME+ISNULL(' '+NAME_SUFFIX, ''),
                        DATE_DELETED = NULL
                    WHERE ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_GLOBAL
                    AND (ISNULL(NAME,'') <> ISNULL(NAME_PREFIX+' ', '')+@CONTRACTOR_NAME+ISNULL(' '+NAME_SUFFIX, '')
                         OR DATE_DELETED IS NOT NULL)
                END

                IF @ID_REPLICATION_CONFIG IS NULL BEGIN
                    DECLARE @CODE VARCHAR(30)
                    SET @CODE = CONVERT(VARCHAR(16), GETDATE(), 121)
                    SET @CODE = REPLACE(SUBSTRING(@CODE, 12, 5), ':', '')
                    SET @ID_REPLICATION_CONFIG = NEWID()
                    INSERT INTO REPLICATION_CONFIG (ID_REPLICATION_CONFIG,
                        ID_CONTRACTOR_GLOBAL, GLOBAL_CODE, IS_SELF, IS_ACTIVE)
                    SELECT @ID_REPLICATION_CONFIG, @ID_CONTRACTOR_GLOBAL, @CODE, 1, 1
                END
                ELSE BEGIN
                    UPDATE REPLICATION_CONFIG 
                    SET ID_CONTRACTOR_GLOBAL = @ID_CONTRACTOR_GLOBAL, IS_SELF = 1, IS_ACTIVE = 1
                    WHERE ID_REPLICATION_CONFIG = @ID_REPLICATION_CONFIG
                END
            END";

            var license = LicenseChecker.License;

            using (var sqlConnection = new SqlConnection(dataService.ConnectionString))
            {
                using (var sqlCommand = new SqlCommandEx(command, sqlConnection))
                {
                    // A null license owner is sent as an empty string; the length 255 matches the
                    // script's @CONTRACTOR_NAME variable.
                    sqlCommand.Parameters.Add(new SqlParameter("@CUSTOMER_OWNER", System.Data.SqlDbType.VarChar, 255)).Value = license.CustomerOwner ?? string.Empty;
                    sqlConnection.Open();
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
