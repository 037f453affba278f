/*
 * Runs one replication pass between the local and global XML stores. Main sets up logging and
 * exception handlers, connects to the update host and requires a network license, then either
 * prints help or builds the transport wrapper from the parsed command line. Work runs only while
 * the single-launch controller reports the run as enabled; otherwise this copy logs the lock and
 * waits before exiting. The update-host client stored by CheckLicense is used again when an
 * OldVersionException reaches Main, to prepare and start the updater.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ralraRex.Hosts;
using ralraRex.MetaData;
using ReplicationLib;
using ClassUtils = ReplicationLib.ClassUtils;
using ReplicationTransportLib;

namespace ReplicationTransportApp
{
    static class Program
    {
        /// <summary>
        /// Assigned in CheckLicense and read again only in the OldVersionException handler.
        /// </summary>
        static ReplicationTransportAppLicensedUpdateHostClient2 m_ClientReplTransportAppXXX = null;

        static void Main()
        {
            try
            {
                InitProgram();

                // The license check comes before the help flag, so even a help request connects to
                // the update host and needs a network license.
                if (CheckLicense()==false)
                    return;

                if (CommandLineParcer.IsHelp)
                {
                    CommandLineParcer.P.WriteOptionDescriptions(Console.Out);
                    return;
                }
                
                InitTransport();

                var config = ClassUtils.SingleLaunchConfig.Create();
                // The controller is disposed when this block ends, whether or not the run was
                // enabled.
                using (var rl = ClassUtils.SingleLaunchController.Create(config))
                {
                    if (rl.IsEnableRun)
                    {
                        if(rl.IsLockedLocal)
                            ReplLog.Info("Транспорт установил блокировку для работы с локальных хранилищем.");
                        
                        // все
                        if (!CommandLineParcer.IsImport && !CommandLineParcer.IsExport && !CommandLineParcer.IsDelete)
                        {
                            // With no mode flag, all three steps run in this fixed order.
                            mRtw.Import();
                            mRtw.Export();
                            mRtw.Delete();
                        }

                        // указанный
                        else
                        {
                            // With flags, only the chosen steps run, still in the order Import,
                            // Export, Delete; for example "-Delete -Import" runs Import first and
                            // then Delete.
                            if (CommandLineParcer.IsImport)
                                mRtw.Import();

                            if (CommandLineParcer.IsExport)
                                mRtw.Export();

                            if (CommandLineParcer.IsDelete)
                                mRtw.Delete();
                        }
                    }
                    else
                    {
                        ReplLog.Info("В н.в. уже есть работающий Транспорт (обнаружена блокировка локального хранилища), текущая копия транспорта остановлена.");
                        rl.SleepBeforeExit();
                    }
                }

            }
            catch (OldVersionException)
            {
                ReplLog.Info("catch( OldVersionException )");

                // The client here is the one CheckLicense stored.
                var updater = m_ClientReplTransportAppXXX.GetClientUpdater();
                updater.Prepare();

                m_ClientReplTransportAppXXX.StartUpdater();
            }
            catch (UpdateInProgressException)
            {
                ReplLog.Info( "catch( UpdateInProgressException )" );
                ReplLog.Info( "Обмен невозможен. Происходит обновление" );
                // Ends the process with exit code -1, unlike the general handler below, after
                // which Main returns normally.
                Environment.Exit( -1 );
            }
            catch (Exception ex)
            {
                ReplLog.Error("catch( Exception ex )");
                ReplLog.Error(ex.ToString());
            }
        }

        static void InitProgram()
        {
            ReplLog.CheckLogConfig();

            // Catches exceptions raised on Windows Forms threads; they are only logged.
            Application.ThreadException += ApplicationException;

            // Only logs; the runtime still terminates the process after this handler runs.
            AppDomain.CurrentDomain.UnhandledException += ApplicationException;

            // Trace output also goes to the console.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
        }

        static bool CheckLicense()
        {
            ReplLog.Info("CheckLicense()");

            ReplLog.Info("CheckLicense():ReplicationTransportAppLicensedUpdateHostClient2");
            m_ClientReplTransportAppXXX = ReplicationTransportAppLicensedUpdateHostClient2.Instance;

            ReplLog.Trace("CheckLicense():Connect(ConnectToUpdateTimeOutSecond:{0})", ConnectToUpdateTimeOutSecond);
            m_ClientReplTransportAppXXX.Connect(ConnectToUpdateTimeOutSecond);

            ReplLog.Trace("CheckLicense():LicenseChecker.ReloadLicenseFile()");
            LicenseChecker.ReloadLicenseFile();

            ReplLog.Trace("CheckLicense():LicenseChecker.License.IsNetwork = {0}", LicenseChecker.License.IsNetwork);
            // A non-network license stops the run; the console waits for a key before Main
            // returns, so an unattended run blocks here.
            if (LicenseChecker.License.IsNetwork == false)
            {
                ReplLog.Info("Лицензия программы несетевая, продолжение невозможно.");
                Console.WriteLine("Лицензия программы несетевая, продолжение невозможно.");
                Console.ReadKey();
                return false;
            }

            return true;
        }

        static int ConnectToUpdateTimeOutSecond
        {
            get
            {
                // A missing setting falls back to "15"; a non-numeric value such as "abc" fails
                // TryParse and also yields 15, while "30" yields 30. The setting is read again on
                // each access.
                var v = System.Configuration.ConfigurationManager.AppSettings["ConnectToUpdateTimeOutSecond"] ?? 15.ToString();
                if (!int.TryParse(v, out int r))
                    r = 15;

                return r;
            }
        }

        static ReplicationTransportWrapper mRtw;

        static void InitTransport()
        {
            // GlobalCodes stays null when neither GlobalCodes nor GlobalCodeList was passed.
            mRtw = new ReplicationTransportWrapper(CommandLineParcer.GlobalCodes);
        }

        #region События об не перехваченных исключениях

        static void ApplicationException(object sender, ThreadExceptionEventArgs args)
        {
            ReplLog.Error("Информация о ThreadExceptionEventArgs");
            ReplLog.Error(args.Exception.ToString());
        }

        static void ApplicationException(object sender, UnhandledExceptionEventArgs args)
        {
            ReplLog.Error("Информация об UnhandledExceptionEventArgs");

            var e = (Exception)args.ExceptionObject ;
            ReplLog.Error(e.ToString());
        }

        #endregion
    }
}
