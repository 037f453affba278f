/*
 * Starts the cashier workstation. A named machine-wide mutex keyed to the install folder stops a
 * second copy from the same folder, and logging, culture, TLS and skins are set up first. It then
 * connects to the update host, picks online or disconnected mode, runs startup data sync,
 * initialises the fiscal device and registrator, checks the licence and opens one of three sale
 * screens through a presenter. Startup can instead end in the connection-settings dialog, an
 * update progress dialog or an update-preparation message loop, depending on conditions and
 * exceptions. Process-wide exception handlers log and filter errors, and server online-state
 * callbacks are turned into business events.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.Presenter;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPrisma;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.CommonEx.UpdatePlan;
using ralraRex.Dictionary.Server;
using ralraRex.Hosts;
using ralraRex.Hosts.HostClient;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.KKMWrapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.GarroNex.Business;
using ralraRex.RegistratorWrapper;
using ralraRex.Service;
using Logger = ralraRex.MetaData.Core.Logger;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    internal static class Program
    {
        /// <summary>
        /// Builds the mutex name from an MD5 hash of the executable's directory, written as 32
        /// lowercase hex characters. Copies in different folders get different names, while two
        /// launches from the same folder share one. The "Global\\" prefix puts the mutex in the
        /// machine-wide namespace, so it is seen across user sessions too.
        /// </summary>
        private static string GetMutextName()
        {
            string directory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(directory));
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // The x2 format pads each byte to two digits, so byte 0x0A becomes "0a" and
                    // the name length stays fixed.
                    builder.Append(string.Format("{0:x2}", hash[i]));
                }
                return "Global\\" + builder;
            }
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread, and every dialog and
        /// the main screen below run on this thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // TLS settings are applied first so that the update client connection and every later
            // web request use them.
            SetSslProtocolSupported();
            // Exceptions from tasks nobody awaited are logged and marked observed by the handler
            // below.
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            // The DB user-log target gets its business-logic object before the custom targets are
            // registered and the NLog configuration is checked.
            DbUserLogTarget.User_Log_Bl = new USER_LOG_BL();
            ARMLogger.RegisterTarget("DbUserLog", typeof(DbUserLogTarget));
            ARMLogger.RegisterTarget("TraceDb", typeof(TraceTarget));
            Logger.CheckLogConfig("NLog.config");

            // Russian culture is set for both UI resources and number/date formatting, on this
            // thread only, whatever the operating system's regional settings are.
            CultureInfo culture = CultureInfo.CreateSpecificCulture("ru-RU");
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;

            SkinManagerEx skinManager = new SkinManagerEx();
            skinManager.ApplyDefaultSkinForUIThread();

            // Single-instance check. createdNew starts true, so if an existing mutex is opened and
            // acquired within 10 seconds, startup goes on. If opening throws, for example because
            // no mutex with this name exists yet, the catch creates one owned by this thread, and
            // createdNew reports whether it was really new. A wait that times out means another
            // instance holds the mutex.
            bool createdNew = true;
            string mutexName = GetMutextName();
            Mutex mutex;
            try
            {
                mutex = Mutex.OpenExisting(mutexName);
                if (!mutex.WaitOne(10000))
                {
                    createdNew = false;
                }
            }
            catch (Exception)
            {
                mutex = new Mutex(true, mutexName, out createdNew);
            }

            if (!createdNew)
            {
                MessageBox.Show("Приложение АРМ Кассира уже запущено. Повторный запуск невозможен", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // This return comes before the try/finally, so nothing is disposed or released
                // here; this launch never acquired the mutex.
                return;
            }

            // The update client is taken before the outer try so that the finally block can
            // dispose it on every path below.
            ARMCasherLicensedUpdateHostClient2 updateClient = ARMCasherLicensedUpdateHostClient2.Instance;
            try
            {
                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.ThreadException += Application_ThreadException;
                    AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                    // Records that the user chose to keep working while an update runs; later this
                    // forces disconnected mode without testing the server.
                    bool offlineDuringUpdate = false;
                    try
                    {
                        updateClient.Connect(AppConfigManager.ConnectToUpdateTimeOutSecond);
                    }
                    catch (UpdateInProgressException)
                    {
                        if (DialogResult.Yes == MessageBox.Show("В данный момент идет обновление. Желаете продолжить работу в Оффлайн режиме?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            offlineDuringUpdate = true;
                        }
                        else
                        {
                            // Rethrowing sends control to the UpdateInProgressException handler at
                            // the end of Main, which shows the update progress form.
                            throw;
                        }
                    }

                    // The licence file is reloaded before LicensedToGardelia is read, because that
                    // flag chooses between the two colour schemes below.
                    LicenseChecker.ReloadLicenseFile();

                    if (AppConfigurator.LicensedToGardelia)
                    {
                        VisualManager.ForeColor = Color.Black;
                        VisualManager.ForeColor1 = Color.Black;
                        VisualManager.TableHeaderBackColor = Color.Yellow;
                        VisualManager.DefaultColumnHeaderFont = new Font("Arial", 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
                        VisualManager.TableHeaderForeColor = SystemColors.WindowText;
                        VisualManager.ActiveControlBackColor = Color.Yellow;
                    }
                    else
                    {
                        VisualManager.ForeColor = Color.FromArgb(0, 77, 117);
                        VisualManager.ForeColor1 = Color.FromArgb(89, 186, 11);
                        VisualManager.TableHeaderBackColor = Color.FromArgb(219, 232, 242);
                        VisualManager.DefaultColumnHeaderFont = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 204);
                        VisualManager.TableHeaderForeColor = Color.FromArgb(0, 77, 117);
                        VisualManager.ActiveControlBackColor = Color.White;
                    }
                    // The discount font is the same in both colour schemes.
                    VisualManager.DiscountFont = new Font("Arial", 9.75f, FontStyle.Bold);

                    // Mode decision: the config flag forces disconnected mode. Otherwise, a user
                    // choice to work offline during an update or a locked Update global flag
                    // forces it. Otherwise, when the update client is not connected and an update
                    // is required, the user chooses: Yes goes disconnected, Cancel quits startup,
                    // and No carries on normally.
                    if (AppConfigManager.DisconnectedMode)
                    {
                        MultiServerBL.SetDisconnectedMode();
                    }
                    else
                    {
                        try
                        {
                            if (offlineDuringUpdate || GlobalFlag_BL.Instatnce.CheckLocked(GlobalFlagType.Update))
                            {
                                MultiServerBL.SetDisconnectedMode();
                            }
                            else if (!updateClient.Connected && TestConnection.UpdateRequired)
                            {
                                DialogResult result = MessageBox.Show(Properties.Resources.mbUpdateRequired_Message, Properties.Resources.mbUpdateRequired_Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand);
                                if (result == DialogResult.Yes)
                                {
                                    MultiServerBL.SetDisconnectedMode();
                                }
                                else if (result == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }
                        catch (DbException dbException)
                        {
                            // A database failure during this check is only logged, and startup
                            // continues in whatever mode has been set so far.
                            ARMLogger.Info(string.Format("Не удалось проверить доступность и версию основной базы данных: {0}", dbException.Message));
                        }
                    }

                    // Holding Shift at launch, or passing /conf or -conf, opens the connection
                    // settings instead of the sale screen. /ts or -ts turns on cheque logging.
                    // Arguments are compared exactly and are case-sensitive.
                    bool showSettings = Control.ModifierKeys == Keys.Shift;
                    if (args != null && args.Length != 0)
                    {
                        foreach (string arg in args)
                        {
                            if (arg == "/conf" || arg == "-conf")
                            {
                                showSettings = true;
                            }
                            if (arg == "/ts" || arg == "-ts")
                            {
                                ARMLogger.EnableChequeLog = true;
                            }
                        }
                    }

                    // The local database is tested only when settings are not already going to be
                    // shown; a failed test forces the settings dialog.
                    if (!showSettings && !ConnectionTest.TestLocalDb())
                    {
                        showSettings = true;
                    }

                    // Startup sync runs only when settings are not requested and the config is not
                    // in disconnected mode. The two try blocks are separate, so loyalty settings
                    // still sync if the first group fails. An exception inside the first group
                    // skips the calls after it in that group.
                    if (!showSettings && !AppConfigManager.DisconnectedMode)
                    {
                        try
                        {
                            DataSyncBL.Instance.SyncSecurity(null);
                            DataSyncBL.Instance.SyncCashRegister(null);
                            DataSyncBL.Instance.SyncRegistratorOfDisposal();
                            DataSyncBL.Instance.SyncSysOption(null);
                            DataSyncBL.Instance.SyncSysMessages(null);
                            DataSyncBL.Instance.SyncCashRegisterPaymentTypes(null);
                        }
                        catch (Exception syncException)
                        {
                            ARMLogger.ErrorException("Произошла ошибка при стартовой синхронизации АРМ", syncException);
                            ARMLogger.Error(syncException.Message);
                            ARMLogger.Error(syncException.ToString());
                        }
                        try
                        {
                            DataSyncBL.Instance.SyncPcxSettings(null);
                        }
                        catch (Exception pcxException)
                        {
                            ARMLogger.ErrorException("Произошла ошибка при стартовой синхронизации программ лояльности АРМ", pcxException);
                            ARMLogger.Error(pcxException.Message);
                            ARMLogger.Error(pcxException.ToString());
                        }
                    }

                    // Runs on every path that reaches here, including the settings path, and after
                    // the sync so it reads freshly synced data.
                    AppConfigurator.InitFromDb();

                    if (!showSettings && !ConnectionTest.TestCashRegister())
                    {
                        showSettings = true;
                    }

                    // The settings dialog ends startup: changes take effect only on restart. The
                    // return still runs the finally block, which disposes the update client and
                    // releases the mutex.
                    if (showSettings)
                    {
                        using (FrmConnetionSetting settingsForm = new FrmConnetionSetting())
                        {
                            settingsForm.ShowDialog();
                            UtilsArm.ShowMessageInformationOK("Необходимо перезапустить приложение.");
                            return;
                        }
                    }

                    // The callback attaches the Prisma session (only when enabled), the KKM driver
                    // event adapter, the business-event logger and the security event adapter;
                    // ArmSecurityManager decides when it runs. The configured port is narrowed to
                    // ushort for PrismaSession.
                    ArmSecurityManager.AuthenticateBefore(() =>
                    {
                        if (AppConfigurator.EnablePrisma)
                        {
                            PrismaSession prismaSession = new PrismaSession(AppConfigurator.PrismaServerAddress, (ushort)AppConfigurator.PrismaServerPort);
                            PrismaEventsAdapter.AttachPrismaToARM(prismaSession);
                        }
                        EventKkmDriverToBlEventsAdapter.Attach();
                        BusinessEventsLogger.Instance.Attach();
                        ArmSecurityEventsAdapter.Attach();
                    });

                    // Handlers are subscribed before the first connection test so any events it
                    // raises already reach them. A failed test takes the client offline with a
                    // bare Exception, whose message is the framework's default text.
                    MultiServerBL.OnlineStateChanged += MultiServerBL_OnOnlineStateChanged;
                    MultiServerBL.TestServerConnectionEvent += MultiServerBL_OnTestServerConnection;
                    if (!MultiServerBL.TestServerConnection())
                    {
                        MultiServerBL.TakeOffline(new Exception());
                    }

                    ArmUtilsCareDB.DeleteRecOnARM();

                    // The fiscal device is initialised only when enabled in settings. The operator
                    // name is set now and again on every user change, so the device's operator
                    // follows the logged-in user.
                    if (AppConfigurator.KKMSettings.kkmEnable)
                    {
                        KkmWrapper.InitComComponent(
                            AppConfigurator.KKMSettings.kkmDriverDllPath,
                            AppConfigurator.KKMSettings.Name,
                            AppConfigurator.KKMSettings.password,
                            AppConfigurator.KKMSettings.baudRate,
                            AppConfigurator.KKMSettings.portNumber,
                            AppConfigurator.KKMSettings.HeaderText,
                            AppConfigurator.KKMSettings.EndText,
                            AppConfigurator.KKMSettings.ipPortNumber,
                            AppConfigurator.KKMSettings.ipAddress,
                            AppConfigurator.KKMSettings.DiscountPrinting,
                            AppConfigurator.KKMSettings.writeLog,
                            AppConfigurator.KKMSettings.sleepTime,
                            AppConfigurator.KKMSettings.timeout,
                            AppConfigurator.KKMSettings.connectionType);
                        KkmWrapper.Driver.SetKKMOperatorName();
                        ArmSecurityManager.UserChanged += (sender, e) =>
                        {
                            KkmWrapper.Driver.SetKKMOperatorName();
                        };
                    }

                    if (AppConfigurator.RegistratorSettings.RvEnabled)
                    {
                        RegistratorWrapper.RegistratorWrapper.InitDriver(
                            AppConfigurator.RegistratorSettings.Driver,
                            AppConfigurator.RegistratorSettings.Server,
                            AppConfigurator.RegistratorSettings.Port,
                            AppConfigurator.RegistratorSettings.Login,
                            AppConfigurator.RegistratorSettings.Password,
                            AppConfigurator.RegistratorSettings.ControlToken,
                            AppConfigurator.RegistratorSettings.NumberRegistrator);
                        RegistratorWrapper.RegistratorWrapper.Driver.SetCredentials();
                        // Driver log messages are forwarded to the trace log.
                        RegistratorWrapper.RegistratorWrapper.Driver.OnLogMessage += message =>
                        {
                            ARMLogger.Trace(message);
                        };
                    }

                    try
                    {
                        // A licence failure shows the exception message and ends startup; the
                        // finally block still runs.
                        Cerberus.Start();
                    }
                    catch (Exception licenseException)
                    {
                        MessageBox.Show(licenseException.Message, "Проверка лицензии", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    ServiceUtils.SendLicenseInfo();
                    GoodsDefectConfig.Load();

                    // When ReplaceKKM returns false, startup stops here.
                    if (!FrmKKMReplaceConfirmation.ReplaceKKM())
                    {
                        return;
                    }

                    // With the fiscal device enabled and no open cash session, the device date
                    // must be valid; cancelling the date form ends startup. Then a zero X-report
                    // is offered. CurrentCashSession is checked again here, after the date dialog,
                    // before printing. An open session only shows a notice, both with and without
                    // the device.
                    if (AppConfigurator.KKMSettings.kkmEnable)
                    {
                        if (CashSessionManager.CurrentCashSession != null)
                        {
                            UtilsArm.ShowMessageInformationOK("Существует открытая кассовая смена!");
                        }
                        else
                        {
                            if (!FrmSetKKMDate.KKMDateIsValid)
                            {
                                using (FrmSetKKMDate dateForm = new FrmSetKKMDate())
                                {
                                    if (dateForm.ShowDialog() != DialogResult.OK)
                                    {
                                        return;
                                    }
                                }
                            }
                            if (CashSessionManager.CurrentCashSession == null && UtilsArm.ShowMessageQuestionYesNo("Желаете напечатать нулевой X-отчет?") == DialogResult.Yes)
                            {
                                KkmWrapper.Driver.PrintXReport(true, new KKM_CASH_SESSION());
                            }
                        }
                    }
                    else if (CashSessionManager.CurrentCashSession != null)
                    {
                        UtilsArm.ShowMessageInformationOK("Существует открытая кассовая смена!");
                    }

                    // Configuration values are copied into other modules' static settings before
                    // the main screen is created, so printing and display start with these values.
                    ralraRex.ARMCasher_CALROREX.AppConfig.ConnectionString = MultiServerBL.ServerConnectionString;
                    // Both flags come from one mode value, so at most one of them is true.
                    KkmWrapperSettings.PrintDiscountPercent = AppConfigurator.PrintDiscountMode == ArmDisplayDiscountInKkmChequeItem.Percent;
                    KkmWrapperSettings.PrintDiscountSumm = AppConfigurator.PrintDiscountMode == ArmDisplayDiscountInKkmChequeItem.Summ;
                    KkmWrapperSettings.PrintVatTaxValues = AppConfigurator.PrintVatTaxValues;
                    KkmWrapperSettings.PrintPriceForItemWithoutDiscount = AppConfigurator.PrintPriceForItemWithoutDiscount;
                    KkmWrapperSettings.PrintSummForItemWithoutDiscount = AppConfigurator.PrintSummForItemWithoutDiscount;
                    KkmWrapperSettings.PrintSummDiscountForItem = AppConfigurator.PrintSummDiscount;
                    KkmWrapperSettings.PrintSummForChequeWithoutDiscount = AppConfigurator.PrintSummForChequeWithoutDiscount;
                    KkmWrapperSettings.MaxItemNameLength = AppConfigurator.MaxItemNameLength;
                    AppConfigManager.IsGardeliaLic = AppConfigurator.IsGardeliaLic;
                    AppConfigManager.EnableDisassembledItemsMerge = AppConfigurator.EnableDisassembledItemsMerge;
                    VisualManager.Init(AppConfigManager.FontSize, AppConfigurator.SelectedRecordColor);

                    InitBusinessEvents();

                    // On exit the licence checker is stopped, and the fiscal device wrapper is
                    // disposed only when it was initialised above.
                    Application.ApplicationExit += (sender, e) =>
                    {
                        Cerberus.Stop();
                        if (AppConfigurator.KKMSettings.kkmEnable)
                        {
                            KkmWrapper.Dispose();
                        }
                    };

                    // The external launcher is started only without the Gardelia licence and only
                    // when the system option is exactly "1".
                    if (!AppConfigurator.IsGardeliaLic && new CASH_REGISTER2_BL().GetSysOptionValue("RUN_GARRONEX_ON_START") == "1")
                    {
                        GarroNexLauncher garroNexLauncher = new GarroNexLauncher(false, "");
                        garroNexLauncher.Start(true);
                    }

                    MainPresenter presenter = null;
                    // The AP sales screen takes priority over the GarroNex screen. The
                    // GarroNex screen is used only without the Gardelia licence and only when
                    // GarroNex is installed.
                    if (AppConfigurator.EnableAP)
                    {
                        presenter = new MainApPresenter(new FrmSaleChequeAp());
                    }
                    else if (!AppConfigurator.IsGardeliaLic && GarroNexBL.IsGarroNexInstalled)
                    {
                        // This flag is set here at runtime, not from configuration, and before the
                        // extended screen is created.
                        AppConfigurator.EnableGarroNex = true;
                        presenter = new MainExtPresenter(new FrmSaleChequeExt());
                    }
                    else
                    {
                        presenter = new MainPresenter(new FrmSaleCheque());
                    }

                    // Commands from the update server reach the presenter. After Run returns, a
                    // logout event is raised with the current cheque: an admin logout if the
                    // current user is an admin, otherwise a cashier logout.
                    updateClient.OnServerMessage += presenter.OnServerCommandMessage;
                    presenter.Run();

                    if (ArmSecurityManager.CurrentUserIsAdmin)
                    {
                        BusinessLogicEvents.Instance.OnAdminLogout(null, new AdminLogoutEvent(BusinessLogicEvents.Instance.CurrentCheque));
                    }
                    else
                    {
                        BusinessLogicEvents.Instance.OnCashierLogout(null, new CashierLogoutEvent(BusinessLogicEvents.Instance.CurrentCheque));
                    }
                }
                catch (UpdateInProgressException)
                {
                    // Reached when an update is in progress and the user declined offline work.
                    // Confirming the progress form with OK launches the updater.
                    using (UpdateProgressForm progressForm = new UpdateProgressForm(updateClient))
                    {
                        if (progressForm.ShowDialog() == DialogResult.OK)
                        {
                            updateClient.StartUpdater();
                        }
                    }
                }
                catch (OldVersionException)
                {
                    // An outdated version runs a separate message loop that prepares the update
                    // instead of the sale screen.
                    Application.Run(new PrepareUpdateApplicationContext(updateClient));
                }
                catch (Exception ex)
                {
                    // Every other startup error is logged. SecurityExceptionCancelLogin is only
                    // logged; all others are also shown to the user.
                    ARMLogger.Error(ex.Message);
                    ARMLogger.Error(ex.ToString());
                    if (!(ex is SecurityExceptionCancelLogin))
                    {
                        ARMLogger.InfoException("Ошибка авторизации", ex);
                        UtilsArm.ShowMessageErrorOK(ex.Message);
                    }
                }
            }
            finally
            {
                // Runs on every path after the single-instance check, including the early returns
                // inside the try. The mutex is released by the same thread that acquired it.
                updateClient.Dispose();
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Hooks stock and order cleanup to business events. Stock details resync when a cheque is
        /// cancelled, an item is deleted, or an item quantity goes down: a change from 3 to 2
        /// syncs, a change from 2 to 5 does not. Obsolete internet-order reserves are cleared when
        /// a sync starts and when a Z-report prints, through one INTERNET_ORDER_BL instance shared
        /// by both handlers.
        /// </summary>
        private static void InitBusinessEvents()
        {
            BusinessLogicEvents.Instance.ChequeCancel += (sender, cheque) =>
            {
                DataSyncBL.Instance.SyncStockDetail(null);
            };
            BusinessLogicEvents.Instance.ChequeItemDelete += (sender, chequeItem) =>
            {
                DataSyncBL.Instance.SyncStockDetail(null);
            };
            BusinessLogicEvents.Instance.ChequeItemQtyChange += (sender, chequeItemQty) =>
            {
                if (chequeItemQty.Quantity < chequeItemQty.OldQuantiny)
                {
                    DataSyncBL.Instance.SyncStockDetail(null);
                }
            };

            INTERNET_ORDER_BL internetOrderBl = new INTERNET_ORDER_BL();
            BusinessLogicEvents.Instance.SynchronizationStart += (sender, e) =>
            {
                internetOrderBl.TryClearObsoleteInternetOrderReserve();
            };
            BusinessLogicEvents.Instance.ZReportPrint += (sender, e) =>
            {
                internetOrderBl.TryClearObsoleteInternetOrderReserve();
            };
        }

        /// <summary>
        /// Turns an online-state change into the matching business event. For Offline it reads
        /// ex.Message for the error text and also shows the offline message. States not listed in
        /// the switch raise nothing.
        /// </summary>
        private static void MultiServerBL_OnOnlineStateChanged(OnlineState onlineState, Exception ex)
        {
            switch (onlineState)
            {
                case OnlineState.Online:
                    BusinessLogicEvents.Instance.OnServerOnline(null, new ServerOnlineEvent());
                    break;
                case OnlineState.Offline:
                    ServerOfflineEvent offlineEvent = new ServerOfflineEvent();
                    offlineEvent.ErrorText = ex.Message;
                    BusinessLogicEvents.Instance.OnServerOffline(null, offlineEvent);
                    break;
                case OnlineState.Autonomous:
                    BusinessLogicEvents.Instance.OnAutonomous(null, new AutonomousEvent());
                    break;
            }

            if (onlineState == OnlineState.Offline)
            {
                ConnectionStateInformer.ShowOfflineMessage();
            }
        }

        /// <summary>
        /// ErrorText is set only on failure, so a check event without error text means the server
        /// answered.
        /// </summary>
        private static void MultiServerBL_OnTestServerConnection(bool isConnected, string errorMessage)
        {
            ServerCheckEvent checkEvent = new ServerCheckEvent();
            if (!isConnected)
            {
                checkEvent.ErrorText = errorMessage;
            }
            BusinessLogicEvents.Instance.OnServerCheck(null, checkEvent);
        }

        /// <summary>
        /// Handles UI-thread exceptions, and the order of the checks matters. Every exception is
        /// logged first. SMS authentication failures, search and print cancellations, and
        /// disposed-object errors stop there.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ARMLogger.Error(e.Exception.Message);
            ARMLogger.Error(e.Exception.ToString());

            if (e.Exception is SmsAuthenticationFailedException)
            {
                return;
            }

            if (e.Exception is ExtendedSearchCancelException || e.Exception is ChequePrintCancelException || e.Exception is ObjectDisposedException)
            {
                return;
            }

            // A fiscal-device-off error is shown and then the process ends at once with code -1.
            if (e.Exception is KKMOffException)
            {
                UtilsArm.ShowMessageErrorOK(e.Exception.Message);
                Environment.Exit(-1);
                return;
            }

            // Database operation errors are shown and also lock the workstation through the sync
            // layer. Any other error except a login cancel goes to the exception dialog.
            if (e.Exception is ArmDbOperationException)
            {
                ARMLogger.ErrorException("Общая работы с БД", e.Exception);
                UtilsArm.ShowMessageErrorOK(e.Exception.Message);
                DataSyncBL.Instance.LockArm(e.Exception);
            }
            else if (!(e.Exception is SecurityExceptionCancelLogin))
            {
                ARMLogger.InfoException("Ошибка верхнего уровня", e.Exception);
                ExceptionManager.ShowException(e.Exception);
            }
        }

        /// <summary>
        /// The as cast yields null when the thrown object is not an Exception, and that null is
        /// passed on to ShowException.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ARMLogger.Error("Общая ошибка" + e.ExceptionObject);
            ExceptionManager.ShowException(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// Marking the exception observed keeps the runtime's unobserved-task policy from
        /// escalating it after it has been logged.
        /// </summary>
        private static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            ARMLogger.ErrorException("Необработанное исключение в Task'е.", e.Exception);
            e.SetObserved();
        }

        /// <summary>
        /// Enables TLS 1.2, 1.1 and 1.0 for every ServicePointManager connection. Setting the
        /// per-host connection limit to 9999 lifts the small default limit, so many parallel
        /// requests to one server do not queue.
        /// </summary>
        private static void SetSslProtocolSupported()
        {
            SecurityProtocolType protocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = protocol;
            ServicePointManager.DefaultConnectionLimit = 9999;
        }
    }
}
