using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Management;
using System.ServiceProcess;
using System.Timers;
using ralraRex.Hosts;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Processes.UnclosedProcess;
using System.IO;

namespace ralraRex.Kiz.Processes.EfApiProcess
{
    /// <summary>
    /// Сервис для регулярной отправки документов на сервер EF.
    /// </summary>
    public class GTINEfClientService : ServiceBase
    {
        private bool _isRunning;
				
			/// <summary>
			/// Shared across instances because it is static; assigned on every timer tick and read
			/// afterwards by OnOldVersionError on the same tick.
			/// </summary>
			private static F3TailKIZClient_LicensedUpdateHostClient2 m_F3TailKIZClientUHC;
			private System.Timers.Timer mTimerCheckVersion;
			/// <summary>
			/// 3 * 60 * 60 * 1000 = 10800000 ms, so the version check first fires three hours after
			/// start, not at start.
			/// </summary>
			private readonly int mTimerCheckVersionInterval = ( 3 * 60 * 60 * 1000 ); // раз в три часа
			/// <summary>
			/// Re-entrancy flag for OnTimer; System.Timers.Timer raises Elapsed on pool threads, so
			/// a slow check could otherwise overlap the next tick.
			/// </summary>
			private bool mIsTimerEventActive = false;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="GTINEfClientService"/> класса.
        /// </summary>
        public GTINEfClientService()
        {
            ServiceName = "gtin-ef-client";
            _isRunning = false;
        }

        /// <summary>
        /// Запускает сервис.
        /// </summary>
        public void Start()
        {
            OnStart(new string[0]);
        }

        /// <summary>
        /// Запускает сервис.
        /// </summary>
        /// <param name="args">Массив аргументов.</param>
        public void Start(string[] args)
        {
            OnStart(args);
        }

        /// <summary>
        /// Выполняется при запуске сервиса.
        /// </summary>
        /// <param name="args">Массив аргументов.</param>
        protected override void OnStart(string[] args)
        {
            try
            {
            		// Runs before the _isRunning check, so every call to Start creates another
            		// version timer and reruns the database patch scripts, even when the service
            		// is already running.
            		this.InitUpdate();
                if (_isRunning)
                {
                    return;
                }
                _isRunning = true;

                // Tracers start before ValidateConfig so that a configuration or connection
                // failure can still be logged.
                GTINNlogTracer.Run();

                GTINDbTracer.Run();
                ValidateConfig();

                // Background jobs start only after the configuration and database checks pass; any
                // failure above skips them and ends in the catch below.
                InfinityIntervalProcess<BaseGeneratorTasks>.Run();
                InfinityIntervalProcess<PostingGeneratorTasks>.Run();
                InfinityIntervalProcess<HaltGeneratorTasks>.Run();
                InfinityIntervalProcess<ErrorCleaner>.Run();
                GTINProcessor.AddTask(new GTINRepoUnclosedTask());
                // The incoming-document and confirmed-state caches that acceptance and the
                // cancel/destruction factories read are refreshed from the database, as the open
                // documents are.
                GTINProcessor.AddTask(new CacheProcess.GTINRepoSgtinCacheTask());
                GTINProcessor.AddTask(new CacheProcess.GTINRepoStateCacheTask());
                GTINProcessor.StartProcessing();

                GTINUtils.Trace(Kz.Log, "Service start");
                GTINUtils.Trace(Kz.Log, "Connecting to: {0}", Kz.Config.EfUrl);

                Kz.Task.ConnectRemote();
            }
            catch (Exception ex)
            {
                // Wraps the original exception in a GTINFault for Kz.Guard.Throw.
                Kz.Guard.Throw(ex, new GTINFault("Error start service"));
            }
        }

        /// <summary>
        /// Выполняется при остановке сервиса
        /// </summary>
        protected override void OnStop()
        {
            // Only clears the flag; the timer and the interval processes started in OnStart are
            // not stopped here.
            _isRunning = false;
        }

        /// <summary>
        /// Валидирует конфиг
        /// </summary>
        private void ValidateConfig()
        {
            // Both settings must be non-blank before the connection test runs, so a missing node
            // is reported by name rather than as a connection error.
            if (string.IsNullOrWhiteSpace(Kz<ConnectionString>.As))
            {
                Kz.Guard.Throw("В конфиге не указана строка подключения к БД (нода <ConnectionString>)");
            }
            if (string.IsNullOrWhiteSpace(Kz<GTINEfHost>.As))
            {
                Kz.Guard.Throw("В конфиге не указан url сервиса KIZAPI (нода <GTINEfHost>)");
            }

            // An empty or null result means the connection succeeded; otherwise it holds the
            // exception text.
            var connection = ValidateConnection();
            if (!string.IsNullOrWhiteSpace(connection))
            {
                Kz.Guard.Throw($"Ошибка при подключении к БД: {connection}");
            }
        }

        /// <summary>
        /// Проверяет подключение к БД с помощью параметров (<see cref="ConnectionString"/>) из конфига
        /// </summary>
        /// <returns></returns>
        static string ValidateConnection()
        {
            // Every failure, including open errors and an unexpected scalar, is turned into a
            // string instead of thrown, so ValidateConfig decides how to report it.
            try
            {
                using (var connection = new SqlConnection(Kz<ConnectionString>.As))
                {
                    connection.Open();
                    using (var command = new SqlCommand("SELECT 1", connection))
                    {
                        var index = command.ExecuteScalar().As<int>();
                        if (index != 1)
                        {
                            throw new Exception("Ошибка при подключении к БД");
                        }
                        // Null signals success to ValidateConfig.
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        private void TryFix()
        {
            var scripts = new[]
            {
    //Временный фикс (для v3.6.0.2) возникновения ошибки (в логе КИЗ):
				//	ошибка SQL ( 1, 2812; level=16 ): SQL function FN_SO_NETWORK_SINGLE_DATABASE is not found!
				@"
IF OBJECT_ID('DBO.FN_SO_NETWORK_SINGLE_DATABASE') IS NULL BEGIN
    EXEC('CREATE FUNCTION DBO.FN_SO_NETWORK_SINGLE_DATABASE() RETURNS BIT BEGIN RETURN 0 END')
    GRANT EXECUTE ON DBO.FN_SO_NETWORK_SINGLE_DATABASE TO [PUBLIC]
END
",
				@"
ALTER FUNCTION DBO.FN_SO_NETWORK_SINGLE_DATABASE() RETURNS BIT AS BEGIN
    RETURN CASE ISNULL((SELECT TOP 1 VALUE FROM SYS_OPTION(NOLOCK) WHERE CODE = 'NETWORK_SINGLE_DATABASE'), 'Нет') WHEN 'Да' THEN 1 ELSE 0 END
END
",
			//Временный фикс (для v3.6.0.2) возникновения ошибки (в логе КИЗ):
				//	ошибка SQL ( 1, 2812; level=16 ): Could not find stored procedure 'DBO.MV_FUNCTIONS'.
				@"
IF OBJECT_ID('DBO.MV_FUNCTIONS') IS NULL BEGIN
    EXEC('CREATE VIEW DBO.MV_FUNCTIONS AS SELECT 1 AS COL1')
    GRANT SELECT ON DBO.MV_FUNCTIONS TO PUBLIC
END
",
			@"
ALTER VIEW DBO.MV_FUNCTIONS AS SELECT
    [RAND] = RAND(),
    [NEWID] = NEWID(),
    [GETDATE] = GETDATE()
"
            };

            // Each script runs separately inside Kz.Guard.Try, so a failing one does not stop the
            // rest. The order matters: each CREATE block must come before the ALTER that reshapes
            // the same object, because ALTER fails if the object is missing.
            foreach (var script in scripts)
            {
                Kz.Guard.Try(() =>
                {
                    Kz.DB.Query(script).ConnectionString(Kz<ConnectionString>.As).ExecuteNonQuery();
                });
            }
        }
			

        private void InitUpdate()
        {
        	//--------------------------------------------------------------------------------
        	// фикс, созданные вручную, around & randomize functions/view на других клиентах 
        	// должны быть и у вас, иначе проблемы с инсталятором 
        	//который пересоздает эти функции и ломает работу сторонних триггеров, процедур.
        	this.TryFix();
        	//--------------------------------------------------------------------------------
        	
            mTimerCheckVersion = new System.Timers.Timer( this.mTimerCheckVersionInterval );
            // Removing the handler before adding it keeps exactly one subscription on this timer
            // instance.
            mTimerCheckVersion.Elapsed -= new ElapsedEventHandler( OnTimer );
            mTimerCheckVersion.Elapsed += new ElapsedEventHandler( OnTimer );
            mTimerCheckVersion.Start( );
        }
			
			public void OnTimer (object sender, System.Timers.ElapsedEventArgs args)
        {
            // A tick that arrives while a previous check is still running is dropped, not queued.
            // The check and the set below are not atomic.
            if( this.mIsTimerEventActive == true ) { return ; }

            try
            {
                this.mIsTimerEventActive = true;

                GTINUtils.Trace(Kz.Log, "GTINEfApiService.OnTimer");
                try
                {
                    m_F3TailKIZClientUHC = F3TailKIZClient_LicensedUpdateHostClient2.Instance;
                    // The timeout is 15 seconds.
                    m_F3TailKIZClientUHC.Connect(ConnectToUpdateTimeOutSecond);
                }
                catch (OldVersionException)
                {
                    GTINUtils.Trace(Kz.Log, "catch( OldVersionException )");
                    // Hands control to the updater and stops this service.
                    this.OnOldVersionError(null);
                }
                catch (UpdateInProgressException)
                {
                    Console.WriteLine("catch( UpdateInProgressException )");
                    // Ends the process with code -1 while another update is in progress.
                    Environment.Exit(-1);
                }
                catch (Exception ex)
                {
                    GTINUtils.Trace(Kz.Log, $"В OnTimer ошибка:\n{ex.ToString()}");
                }
            }
            finally
            {
                // Cleared in finally so that a thrown exception cannot block all later ticks.
                this.mIsTimerEventActive = false;
            }
        }

        private void OnOldVersionError(EventArgs obj)
        {
            GTINUtils.Trace(Kz.Log, "OnOldVersionError - start");
            GTINUtils.Trace(Kz.Log, $"Environment.UserInteractive = {Environment.UserInteractive}");
            // Prepare runs before the updater is launched, in both the service and the interactive
            // branch.
            var client = m_F3TailKIZClientUHC.GetClientUpdater();
            client.Prepare();
            if (!Environment.UserInteractive)
            {
            	// The updater service name is the executable name without its extension.
            	using (var controller = new System.ServiceProcess.ServiceController(System.IO.Path.GetFileNameWithoutExtension("ralraRex.UpdateService.exe")))
            	{
            		GTINUtils.Trace(Kz.Log, "ServiceController controller - created");
            		// Loops until Start succeeds. Each attempt first waits for the updater service
            		// to reach Stopped; after an InvalidOperationException it waits a bounded time for
            		// the service to run and retries, or throws if it never does.
            		// WaitForStatus has no timeout, so this can block forever.
            		while (true)
            		{
            			GTINUtils.Trace(Kz.Log, "while( true )");
            			if (controller.Status != ServiceControllerStatus.Stopped)
            				controller.WaitForStatus(ServiceControllerStatus.Stopped);
            			try
            			{
            				GTINUtils.Trace(Kz.Log, "controller.Start( new string[]");
            				// The updater receives this process id, the name of the current
            				// service and the current executable's folder.
            				controller.Start(new string[] {
							string.Format("/processId:{0}", Process.GetCurrentProcess().Id), string.Format("/run:\"{0}\"", GetServiceName()),
							string.Format("/localDir:\"{0}\"", Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)) });
            				break;
            			}
            			catch (InvalidOperationException ex)
            			{
            				GTINUtils.Trace(Kz.Log, "catch( InvalidOperationException ex ):\n{0}", ex.ToString());
            				controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(ConnectToUpdateTimeOutSecond));
            			}
            		}
            	}
            }
            else
            {
            	GTINUtils.Trace(Kz.Log, "ProcessStartInfo");
            	// если данный код не будет в одном методе с обновлением клиента и закрытием,
            	// то клиент может закрыться раньше, чем процесс станет активным, 
            	// из-за этого процесс может не запуститься
            	Process.Start(new ProcessStartInfo
            	              {
            	              	Arguments = string.Format("/processId:{0} /run:\"{1}\" /localDir:\"{2}\"", Process.GetCurrentProcess().Id, Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName),
                                      Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)),
            	              	FileName = "ralraRex.UpdateService.exe",
            	              	UseShellExecute = true,
            	              	WorkingDirectory = DirUtils.LocalDir
            	              });
            	
            }

            GTINUtils.Trace(Kz.Log, "OnOldVersionError -> Stop()");
            // Stop is reached in both branches once the updater has been started.
            this.Stop();
        }
        
         private string GetServiceName()
            {
            	string result;
            	// Only a service process has a Win32_Service entry to match by ProcessId. In
            	// interactive mode, or when no entry matches, this throws.
            	if (!Environment.UserInteractive)
            	{
            		int pid = Process.GetCurrentProcess().Id;
            		using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(string.Format("SELECT * FROM Win32_Service where ProcessId = {0}", pid)))
            		{
            			foreach (ManagementObject service in searcher.Get())
            			{
            				result = service["Name"].ToString();
            				return result;
            			}
            		}
            	}
            	// Reached when running interactively or when WMI returns no service for this
            	// process id.
            	throw new Exception("Cant find Service Name");
            }

        private static int ConnectToUpdateTimeOutSecond
        {
            get { return 15; }
        }

    }
}
