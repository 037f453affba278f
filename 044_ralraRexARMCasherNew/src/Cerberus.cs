/*
 * Reads which optional modules the license covers, turns the matching application options on or
 * off, and keeps checking the license while the application runs. Start sets the option flags and
 * registers the license when the database is online. It then runs Verify, which ends the process
 * on any failure, and starts a 30-second timer. Each LicenseTimer tick pings the server database,
 * re-registers the license when the server becomes reachable after being unreachable, and checks
 * the license again. The static _wasOnline flag carries the last ping result between ticks, and
 * insideTimer keeps a tick from starting while the previous one is still running.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.MetaData;

namespace ralraRex.ARMCasherNew
{
    class Cerberus
    {
        static readonly string ServerConnectionString = AppConfigManager.ConnectionString;

        /// <summary>
        /// Set while LicenseTimer runs; a tick that starts while it is true returns at once instead
        /// of overlapping the running one.
        /// </summary>
        private static bool insideTimer;

        /// <summary>
        /// Used as both the first delay and the period of the license timer: 30 seconds.
        /// </summary>
        private static readonly TimeSpan checkLicenseInterval = new TimeSpan(0, 0, 30);

        /// <summary>
        /// Result of the previous server ping; LicenseTimer re-registers the license only when this
        /// changes from false to true.
        /// </summary>
        private static bool _wasOnline;

        private static System.Threading.Timer _licenseTimer;

        public static void Stop()
        {
            LicenseChecker.Stop(ServerConnectionString);
        }

        /// <summary>
        /// Выполняет проверки, связанные с лицензированием
        /// </summary>
        public static void Start()
        {
            // A multi-server acquiring license also switches on several of the options below,
            // whether or not their own modules are licensed.
            var multiServerAcquiring = LicenseChecker.TryModuleLicensed(LicensedModules.MultiServerAcquiring);
            AppConfigurator.EnableAcquiringSber = LicenseChecker.TryModuleLicensed(LicensedModules.Sber) ||
                                                  multiServerAcquiring;
            AppConfigurator.EnableAcquiringMKB = LicenseChecker.TryModuleLicensed(LicensedModules.MKB);
            AppConfigurator.EnableAcquiringIngenico = LicenseChecker.TryModuleLicensed(LicensedModules.Ingenico);

            bool multiServerEnabled = multiServerAcquiring;
            AppConfigurator.EnableAP = multiServerEnabled;
            AppConfigurator.EnableCALROREX = multiServerEnabled;
            AppConfigurator.IsGardeliaLic = multiServerEnabled;
            // Asking before cash-in is turned off exactly when multi-server acquiring is licensed.
            AppConfigurator.AskBeforeCashIn = !multiServerAcquiring;

            AppConfigurator.EnableDiscountMobile = LicenseChecker.TryModuleLicensed(LicensedModules.DiscountMobile);
            AppConfigurator.EnableLSPoint = LicenseChecker.TryModuleLicensed(LicensedModules.LsPoint);
            AppConfigurator.EnableRapidSoft = LicenseChecker.TryModuleLicensed(LicensedModules.RapidSoft) || multiServerAcquiring;
            // Stays on only if it was already on in the configuration and the module, or
            // multi-server acquiring, is licensed; a license alone cannot turn it on.
            AppConfigurator.EnableLotoCard = AppConfigurator.EnableLotoCard && (LicenseChecker.TryModuleLicensed(LicensedModules.LotoCard) || multiServerAcquiring);
            AppConfigurator.EnableSberbank = LicenseChecker.TryModuleLicensed(LicensedModules.Sber) || multiServerAcquiring;

            // Once on in the configuration it stays on; multi-server acquiring can only add it.
            AppConfigurator.SaveKKMCreditPaymentsAsDiscount = AppConfigurator.SaveKKMCreditPaymentsAsDiscount || multiServerAcquiring;
            AppConfigurator.SberQRLic = LicenseChecker.TryModuleLicensed(LicensedModules.SberQr);
            
            bool wasOnlineAtStart = false;

            // The license is registered at start only when the database is online; when offline,
            // _wasOnline stays false, so the first successful timer ping registers it instead.
            if (DBUtils.IsOnline)
            {
                LicenseChecker.RegisterLicense(ServerConnectionString, true);
                wasOnlineAtStart = true;
            }

            // Verify ends the process on any failure, so the timer below is created only after the
            // license has passed.
            Verify();
            _wasOnline = wasOnlineAtStart;

            // Периодическая проверка лицензии
            System.Threading.Timer timer = new System.Threading.Timer(LicenseTimer);
            // Kept in a static field so the timer stays referenced; an unreferenced
            // System.Threading.Timer may be collected and stop firing.
            _licenseTimer = timer;
            timer.Change(checkLicenseInterval, checkLicenseInterval);
        }

        public static void LicenseTimer(object sender)
        {
            if (insideTimer) return;
            insideTimer = true;
            try
            {
                bool serverPingSuccessful;
                try
                {
                    PingServer();
                    serverPingSuccessful = true;
                }
                catch (Exception ex)
                {
                    ARMLogger.Error("Ошибка при проверке доступности серверной БД.");
                    ARMLogger.Error(ex.ToString());
                    serverPingSuccessful = false;

                    // A failed ping takes the application offline only when a second connection
                    // test through MultiServerBL also fails and the database is still flagged
                    // online.
                    if (!MultiServerBL.TestServerConnection() && DBUtils.IsOnline)
                    {
                        MultiServerBL.TakeOffline(ex);
                    }
                }

                // Example: the ping failed on the last tick, so _wasOnline is false, and it
                // succeeds now, so the license is registered again; while the server stays
                // reachable, registration is skipped.
                if (!_wasOnline) // Если был оффлайн
                {
                    if (serverPingSuccessful) // Если смогли пинганунть 
                    {
                        try
                        {
                            LicenseChecker.RegisterLicense(ServerConnectionString, DBUtils.IsOnline);
                        }
                        catch (LicenseException licEx)
                        {
                            ARMLogger.Error("Лицензия не прошла проверку.");
                            ARMLogger.Error(licEx.ToString());
                            // A rejected license is shown to the user and the process exits with
                            // code -1.
                            MessageBox.Show(licEx.Message);
                            System.Environment.Exit(-1);
                        }
                        catch (Exception ex)
                        {
                            // Other registration errors are only logged; because _wasOnline is set
                            // to true below, registration is not tried again until the server is
                            // lost and then reached again.
                            ARMLogger.Error("Ошибка при регистрации лицензии.");
                            ARMLogger.Error(ex.ToString());
                        }
                    }
                }

                _wasOnline = serverPingSuccessful;
                // The license is checked on every tick, whether or not the ping succeeded; the
                // return value is not used here.
                LicenseChecker.CheckLicense(ServerConnectionString, DBUtils.IsOnline);
            }
            finally
            {
                insideTimer = false;
            }
        }

        private static void PingServer()
        {
            // Any failure to open the connection or run the query propagates to LicenseTimer,
            // which treats it as the server being unreachable.
            using (SqlConnection conn = new SqlConnection(ServerConnectionString))
            using (SqlCommand cmd = new SqlCommand("SELECT 1", conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public static void Verify()
        {
            try
            {
                // A license that includes the administrative part but not the sale part does not
                // allow this workstation.
                if (LicenseChecker.TryModuleLicensed(LicensedProgramModules.AdminitrativePart) && !LicenseChecker.TryModuleLicensed(LicensedProgramModules.SalePart))
                {
                    throw new Exception("Уважаемый клиент! \nПриобретённая конфигурация ПО - не позволяет использовать АРМ Кассира. \nЗа дополнительной информацией просьба обратиться к вашему менеджеру или специалисту АО Cysazo Технологии.");
                }

                if (LicenseChecker.CheckLicense(ServerConnectionString, DBUtils.IsOnline))
                {
                    License license = LicenseChecker.License;
                    // Without multi-server acquiring and with the database online, the database's
                    // own contractor must be named exactly as LicenseName builds it from the
                    // contractor's prefix, the license owner and the contractor's suffix.
                    if (!license.LicensedModules.Contains(LicensedModules.MultiServerAcquiring))
                    {
                        ContractorSelf customer = DataSyncBL.Instance.ContractorSelf;
                        if (DBUtils.IsOnline && (customer == null || customer.NAME != LicenseName(customer.PREFIX, license.CustomerOwner, customer.SUFFIX)))
                            throw new Exception(string.Format("Текуший контрагент установлен по лицензии\r\nЛицензия выдана: {0}", license.CustomerOwner));
                    }
                }
                else
                {
                    throw new Exception("Ошибка при проверке лицензии");
                }
            }
            catch (Exception ex)
            {
                // Every failure here, including the exceptions thrown above, is logged, shown in a
                // message box and ends the process with code -1.
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
                MessageBox.Show(ex.Message);
                System.Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Joins the parts with single spaces and leaves out empty ones: prefix "A", owner "B" and
        /// a null suffix give "A B".
        /// </summary>
        private static string LicenseName(string prefix, string owner, string suffix)
        {
            string pr = string.IsNullOrEmpty(prefix) ? string.Empty : string.Format("{0} ", prefix);
            string sf = string.IsNullOrEmpty(suffix) ? string.Empty : string.Format(" {0}", suffix);

            return string.Format("{0}{1}{2}",pr,owner,sf);
        }
    }
}
