/*
 * Runs as a Windows service that starts background loaders and caches, checks the required
 * settings, and self-hosts a Web API server whose routes all lead to the GTINEfApi controller.
 * OnStart first arms a recurring update-check timer, then does the full setup only while _server
 * is null, and blocks until the server has opened. Each timer tick connects to the update host. An
 * old-version result hands control to the update service (or its exe when interactive) and stops
 * this service. OnStop clears _server, so a later start repeats the whole setup.
 */
using System;
using System.Configuration;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web.Http;
using System.Web.Http.SelfHost;
using ralraRex.Hosts;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.DatabaseLayer;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Processes.QeueProcesses;

namespace ralraRex.Kiz.Processes.EfApiProcess
{
    public class GTINEfApiService : ServiceBase
    {
        /// <summary>
        /// The resolver is registered globally before any Kz setting lookup runs in OnStart.
        /// </summary>
        public GTINEfApiService(IResolver resolver)
        {
            ServiceName = "gtin-ef-api";
            Resolver.SetResolver(resolver);
        }

        /// <summary>
        /// Exposes the protected OnStart so a host outside the service control manager can run the
        /// same start path with no arguments.
        /// </summary>
        public void Start()
        {
            OnStart(new string[0]);
        }

        public void Start(string[] args)
        {
            OnStart(args);
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // This runs before the _server check, so every call to OnStart creates and starts
                // another update timer, even when the server is already up.
                InitUpdate();

                // Once _server is assigned, later starts skip the loaders, caches, routes and
                // server setup.
                if (_server != null) return;

                GTINNlogTracer.Run();

                // The document-send manager and the document and halt caches are loaded before the
                // interval processes below are started.
                DocumentSendManager.Instance.Load();
                Kz.Cache.Document.Load();
                Kz.Cache.Halt
                    .Load();
                InfinityIntervalProcess<GTINInboxLoader>.Run();
                InfinityIntervalProcess<GTINInboxConverter>.Run();
                // The halt loader runs only when the GTINHaltLoaderOff setting converts to false.
                if (!GTINUtils.As<bool>(
                    Kz<GTINHaltLoaderOff>.As
                )) InfinityIntervalProcess<GTINHaltLoader>.Run();

                // Validation comes after the background processes are already running, so a
                // missing setting is reported only after they have started.
                ValidateConfig();

                string hostName = GetHostName();

                // Both size limits are set to Int32.MaxValue so the self-host does not reject
                // large request or response bodies.
                HttpSelfHostConfiguration config = new HttpSelfHostConfiguration(hostName)
                {
                    MaxReceivedMessageSize = Int32.MaxValue,
                    MaxBufferSize = Int32.MaxValue
                };

                // The configured integer is cast straight to the enum: 0 is StrongWildcard, 1 is
                // Exact and 2 is WeakWildcard.
                HostNameComparisonMode mode = (HostNameComparisonMode) GTINUtils.As<int>(
                    Kz<GTINEfHostNameComparisonMode>.As
                );

                config.HostNameComparisonMode = mode;

            
                // Routes are tried in the order they are mapped, and each one picks its action on
                // the GTINEfApi controller.
                config.Routes.MapHttpRoute(
                    "tasks",
                    "kiz/v1/tasks/{name}",
                    new
                    {
                        controller = "GTINEfApi",
                        action = "StartRequestAsync",
                        name = RouteParameter.Optional
                    });
                config.Routes.MapHttpRoute(
                    "info",
                    "kiz/v1/info",
                    new
                    {
                        controller = "GTINEfApi",
                        action = "GetInfo"
                    });
                config.Routes.MapHttpRoute(
                    "cmd",
                    "kiz/v1/cmd",
                    new
                    {
                        controller = "GTINEfApi",
                        action = "ExecuteCommand",
                        name = RouteParameter.Optional
                    });
                // The catch-all route needs exactly three segments and is mapped last, so a path
                // like kiz/v1/tasks/x still matches the tasks route first.
                config.Routes.MapHttpRoute(
                    "direct",
                    "{className}/{methodName}/{id}",
                    new
                    {
                        controller = "GTINEfApi",
                        action = "StartCustomRequest",
                        name = RouteParameter.Optional
                    });

                // _server is assigned before the processor starts and before opening, which also
                // marks the service as started for the guard above.
                _server = new HttpSelfHostServer(config);

                GTINProcessor.StartProcessing();

                // Task.WaitAll below keeps OnStart blocked until the listener is open, so a bind
                // failure comes out as an exception in the catch block.
                Task task = _server.OpenAsync();

                GTINUtils.Trace(Kz.Log, "Service start");
                GTINUtils.Trace(Kz.Log, "Service listening: {0}", hostName);

                // The migrate-to-latest initializer is registered only when a KIZ server
                // connection string is configured, and EF applies it when the context is first
                // used.
                if (!String.IsNullOrWhiteSpace(
                        GTINUtils.As<string>(Kz<KizServerConnectionString>.As)
                    )
                )
                {
                    Database.SetInitializer(
                        new MigrateDatabaseToLatestVersion<ExchangeInfoUnitContext,
                                DatabaseLayer.Migrations.Configuration>()
                    );
                }

                Task.WaitAll(task);
            }

            catch (Exception x)
            {
                // Any startup failure, including a failed open wrapped by WaitAll, is passed to
                // Kz.Guard together with a GTINFault.
                Kz.Guard.Throw(
                    x, 
                    new GTINFault("Error start service")
                );
            }
        }

        /// <summary>
        /// The server is only dereferenced, not closed here. Only the State and Sgtin caches are
        /// disposed, while Document and Halt are reloaded by the next OnStart.
        /// </summary>
        protected override void OnStop()
        {
            _server = null;

            Kz
                .Cache.State.Dispose();
            Kz
                .Cache.Sgtin.Dispose();
        }

        /// <summary>
        /// Checks five settings in a fixed order, and the first blank one is raised through
        /// Kz.Guard with a message naming its config node. The signer certificate is only logged,
        /// by thumbprint, when present.
        /// </summary>
        private void ValidateConfig()
        {
            if (String.IsNullOrWhiteSpace(
                    Kz<GTINKzHost>.As
                )
            )
                Kz.Guard.Throw(
                    "В конфиге не указан url сервиса маркировки (нода <GTINKzHost>)"
                );

            if (String.IsNullOrWhiteSpace(
                    Kz<GTINKzSecret>.As
                )
            )
                Kz.Guard.Throw(
                    "В конфиге не указан ключ еФармы(ClientSecret) в сервисе маркировки (нода <GTINKzSecret>)"
                );

            if (String.IsNullOrWhiteSpace(
                    Kz<GTINKzId>.As
                )
            )
                Kz.Guard.Throw(
                    "В конфиге не указан идентификатор еФармы(ClientId) в сервисе маркировки (нода <GTINKzId>)"
                );

            if (String.IsNullOrWhiteSpace(
                    Kz<GTINKzCert>.As
                )
            )
                Kz.Guard.Throw(
                    "В конфиге не указан отпечаток сертификата для связи с сервисом маркировки (нода <GTINKzCert>)"
                );

            if (String.IsNullOrWhiteSpace(
                    Kz<GTINEfPort>.As
                )
            )
                Kz.Guard.Throw(
                    "В конфиге не указан порт для прослушивания (нода <GTINEfPort>)"
                );

            X509Certificate2 ocert = Kz.Cert.Signer;

            if (ocert != null)
                Trace.WriteLine(
                    new GTINInfo(
                        String.Format(
                            "Сертификат для связи с сервисом маркировки: {0}",
                            ocert.Thumbprint
                        )
                    )
                );
        }

        private static String GetHostName()
        {
            X509Certificate2 ocert = Kz.Cert.Self;

            string bind = GTINUtils.As<string>(
                Kz<GTINEfHost>.As
            );

            if (ocert != null)
            {
                // Any previous netsh certificate binding is removed first, so that the add below
                // can succeed on a restart.
                GTINCertificate
                    .NetshDeleteCertificate(
                        Kz.Cert
                    );

                // A null netsh result becomes an empty string, so it falls through to plain http
                // rather than throwing.
                string output = (GTINCertificate.NetshAddCertificate(Kz.Cert, ocert) ?? String.Empty)
                    .ToLower();

                // netsh output is localized, so both the English and the Russian success words are
                // accepted.
                if (output.Contains("successfully") || output.Contains("успешно"))
                    return String.Format(
                        "https://{0}:{1}",
                        bind,
                        GTINUtils.As<int>(
                            Kz<GTINEfPort>.As
                        )
                    );
            }

            return String.Format(
                "http://{0}:{1}",
                bind,
                GTINUtils.As<int>(
                    Kz<GTINEfPort>.As
                )
            );
        }


#region ===== ОБНОВЛЕНИЕ =====

        /// <summary> таймер проверки наличия обновлений </summary>
        private System.Timers.Timer mTimerCheckVersion;
        /// <summary> выполняется ли сейчас событие таймера проверки наличия обновлений </summary>
        private bool mIsTimerEventActive;

        /// <summary> интервал проверки наличия обновлений </summary>
        private int mTimerCheckVersionInterval = 10800000;

        /// <summary> И.п. метод: Извлекает интервал выполнения проверки обновлений </summary>
        private int GetTimerCheckVersionInterval()
        {
            // A missing or non-numeric setting falls back to 10800000 ms, which is three hours.
            String sValue = ConfigurationManager.AppSettings["TimerCheckVersionIntervalMillisecond"];
            int iResult;
            if ( Int32.TryParse( sValue, out iResult ) == false )
                iResult =  10800000;
            return iResult;
        }

        private void InitUpdate()
        {
            GTINUtils.Trace( Kz.Log, "InitUpdate()" );

            mTimerCheckVersionInterval = this.GetTimerCheckVersionInterval();

            GTINUtils.Trace( Kz.Log, "TimerCheckVersionIntervalMillisecond:" + mTimerCheckVersionInterval.ToString() );

            // System.Timers.Timer repeats by default, so the first check happens one full interval
            // after start and not immediately.
            mTimerCheckVersion = new System.Timers.Timer( mTimerCheckVersionInterval );
            mTimerCheckVersion.Elapsed -= OnTimer;
            mTimerCheckVersion.Elapsed += OnTimer;
            mTimerCheckVersion.Start();

            GTINUtils.Trace( Kz.Log, "InitUpdate() end" );
        }

        /// <summary>
        /// Elapsed is raised on pool threads, so a tick that arrives while the previous one is
        /// still running returns at once because of mIsTimerEventActive.
        /// </summary>
        public void OnTimer( object sender, ElapsedEventArgs args )
        {
            if ( mIsTimerEventActive )
            {
                return;
            }

            try
            {
                mIsTimerEventActive = true;

                GTINUtils.Trace( Kz.Log, "GTINEfApiService.OnTimer" );

                try
                {
                    GTINUtils.Trace( Kz.Log, "m_F3TailKIZServerUHC Begin" );
                    // The client is kept in the static field because OnOldVersionError reads it to
                    // get the updater.
                    m_F3TailKIZServerUHC = F3TailKIZServer_LicensedUpdateHostClient2.Instance;

                    GTINUtils.Trace( Kz.Log, "m_F3TailKIZServerUHC.Connect" );
                    m_F3TailKIZServerUHC.Connect( ConnectToUpdateTimeOutSecond );

                    GTINUtils.Trace( Kz.Log, "m_F3TailKIZServerUHC.Disconnec" );
                    m_F3TailKIZServerUHC.Disconnect();

                    GTINUtils.Trace( Kz.Log, "m_F3TailKIZServerUHC End" );
                }
                catch ( OldVersionException )
                {
                    GTINUtils.Trace( Kz.Log, "catch( OldVersionException )" );
                    // Hands over to the update service and stops this service.
                    OnOldVersionError( null );
                }
                catch ( UpdateInProgressException )
                {
                    // The process ends with exit code -1 without going through OnStop.
                    Console.WriteLine( "catch( UpdateInProgressException )" );
                    Environment.Exit( -1 );
                }
                catch( Exception ex )
                {
                    // Other errors are only logged, and the next tick tries again.
                    GTINUtils.Trace( Kz.Log, String.Format( "В OnTimer ошибка:\n{0}", ex.ToString() ) );
                }
            }
            finally
            {
                GTINUtils.Trace( Kz.Log, "mIsTimerEventActive = false;" );
                // Resetting in finally lets the next tick run even after an exception.
                mIsTimerEventActive = false;
            }
        }

        private static int ConnectToUpdateTimeOutSecond
        {
            get { return 15; }
        }

        /// <summary>
        /// Prepares the client updater and then starts the updater with this process id, what to
        /// rerun and the exe directory. In service mode it goes through the service controller, and
        /// when interactive it launches the exe directly. It then stops this service.
        /// </summary>
        private void OnOldVersionError( EventArgs obj )
        {
            GTINUtils.Trace( Kz.Log, "OnOldVersionError - start" );

            GTINUtils.Trace( Kz.Log, "Environment.UserInteractive = {0}", Environment.UserInteractive );

            ClientUpdater2 updater = m_F3TailKIZServerUHC.GetClientUpdater();
            updater.Prepare();

            if ( !Environment.UserInteractive )
            {
                // GetFileNameWithoutExtension turns the exe file name into the service name
                // "ralraRex.UpdateService".
                using ( ServiceController controller = new System.ServiceProcess.ServiceController( Path.GetFileNameWithoutExtension( "ralraRex.UpdateService.exe" ) ) )
                {
                    GTINUtils.Trace( Kz.Log, "ServiceController controller - created" );
               
                    // The loop repeats until Start succeeds. Each InvalidOperationException is
                    // logged; if the service is still stopped, the attempt is left to the next
                    // timer tick, otherwise it is retried after waiting for Stopped again.
                    while( true )
                    {
                        GTINUtils.Trace( Kz.Log, "while( true )" );
                        // Waits without a timeout until the update service is stopped, because
                        // starting a service that is not stopped fails.
                        if ( controller.Status != ServiceControllerStatus.Stopped )
                        {
                            controller.WaitForStatus( ServiceControllerStatus.Stopped );
                        }

                        try
                        {
                            GTINUtils.Trace( Kz.Log, "controller.Start( new string[]" );
                            // /run gets this service's name, looked up through WMI by the current
                            // process id.
                            controller.Start( new[] 
                                    { 
                                        String.Format( "/processId:{0}", Process.GetCurrentProcess().Id ), 
                                        String.Format( "/run:\"{0}\"", this.GetServiceName() ), 
                                        String.Format( "/localDir:\"{0}\"", Path.GetDirectoryName( Process.GetCurrentProcess().MainModule.FileName ) ) 
                                    } );
                            break;
                        }
                        catch( System.InvalidOperationException ex )
                        {
                            GTINUtils.Trace( Kz.Log, "catch( InvalidOperationException ex ):\n{0}", ex.ToString() );
                            controller.Refresh();
                            if ( controller.Status == ServiceControllerStatus.Stopped )
                            {
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                GTINUtils.Trace( Kz.Log, "ProcessStartInfo" );

                // With no service to look up, /run gets the exe file name instead of a service
                // name, and the other arguments match the service branch.
                Process.Start( new ProcessStartInfo
                    {
                        Arguments = String.Format(
                            "/processId:{0} /run:\"{1}\" /localDir:\"{2}\"",
                            Process.GetCurrentProcess().Id,
                            Path.GetFileName( Process.GetCurrentProcess().MainModule.FileName ),
                            Path.GetDirectoryName( Process.GetCurrentProcess().MainModule.FileName )
                    ),
                        FileName = "ralraRex.UpdateService.exe",
                        UseShellExecute = true,
                        WorkingDirectory = DirUtils.LocalDir
                    } );
            }

            GTINUtils.Trace( Kz.Log, "OnOldVersionError -> Stop()" );

            // Called in both branches once the updater has been launched, including when the
            // service-branch loop returned early.
            this.Stop();
        }

        /// <summary>
        /// Queries Win32_Service for the entry whose ProcessId is the current process and returns
        /// the first match's Name. It throws when running interactively or when no service matches.
        /// </summary>
        private string GetServiceName()
        {
            if ( !Environment.UserInteractive )
            {
                Int32 processId = Process.GetCurrentProcess().Id;

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                        String.Format("SELECT * FROM Win32_Service where ProcessId = {0}", processId)
                );

                foreach (ManagementObject queryObj in searcher.Get())
                {
                    return queryObj["Name"].ToString();
                }
            }

            throw new Exception( "Cant find Service Name" );
        }


#endregion = ОБНОВЛЕНИЕ =



        /// <summary>
        /// Non-null from the moment the server is built until OnStop, and it serves as the
        /// already-started marker in OnStart.
        /// </summary>
        private HttpSelfHostServer _server;
        
        /// <summary>
        /// Static and reassigned on every tick that gets past the overlap check.
        /// </summary>
        private static F3TailKIZServer_LicensedUpdateHostClient2 m_F3TailKIZServerUHC;
    }
}
