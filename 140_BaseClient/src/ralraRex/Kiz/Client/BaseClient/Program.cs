/*
 * Console entry point that picks one run mode from the parsed arguments. It can install or
 * uninstall the Windows service, or run every processing task once under a named mutex. Otherwise
 * it hosts the service interactively or under the service control manager. Install, single-run and
 * service modes first call CheckVersion, which connects to the update host. If an
 * OldVersionException reaches Main, the updater is started instead. The mutex name is built from
 * the connection string's hash code.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using System.Diagnostics;

using System.Threading;
using ralraRex.Hosts;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Processes.UnclosedProcess;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.AppConsole;
using Install = ralraRex.Kiz.AppConsole.Install;

namespace ralraRex.Kiz.Client.BaseClient
{
    /// <summary>
    /// RunInstaller(true) lets ManagedInstallerClass.InstallHelper find this installer when Install
    /// or Uninstall passes it the assembly path.
    /// </summary>
    [RunInstaller( true )]
    public class GTINClientServiceInstaller : GTINServerMounter
    {
        public GTINClientServiceInstaller() : base( "gtin-ef-client", "gtin-ef-client", "Обработка очереди документов для ГИС \"Маркировка\"" ) { }
    }

    internal class Program
    {
        /// <summary>
        /// These three fields are shared by GetMutex and ReleaseGlobalMutex, and mutexOwned records
        /// whether this process actually holds the mutex.
        /// </summary>
        private static String mutexName;
        private static Mutex globalMutex;
        private static Boolean mutexOwned;

        /// <summary>
        /// The mode checks run in order Install, Uninstall, SingleRun; each matched branch returns,
        /// and service hosting runs only when none matched.
        /// </summary>
        private static void _Main( String[] args )
        {
            Kz.Console.ParseArguments( args );
            if( Kz<Install>.Is ) {
                Trace.WriteLine( "Kz.Console<Install>.Is == true" );
                CheckVersion();
                Install( Assembly.GetExecutingAssembly().Location );
                // ReadKey keeps the console window open so the install result can be read.
                System.Console.ReadKey();
                return;

            } else if( Kz<Uninstall>.Is ) {
                Trace.WriteLine( "Kz.Console<Uninstall>.Is == true" );
                Uninstall( Assembly.GetExecutingAssembly().Location );
                System.Console.ReadKey();
                return;

            } else if( Kz<SingleRun>.Is ) {

                // The tracer is started before any logging here and waited on in the finally
                // block.
                GTINNlogTracer.Run();

                Trace.WriteLine( "Kz<SingleRun>.Is == true" );

                CheckVersion();
                var stopWatch = Stopwatch.StartNew();
                try {
                    // GetMutex throws ApplicationException when another run keeps the mutex, which
                    // skips all tasks and goes straight to the catch and finally blocks.
                    GetMutex();

                    GTINProcessor.StartProcessing();

                    GTINUtils.Trace( Kz.Log, "Запуск в однократном режиме." );

                    ( new BaseGeneratorTasks() ).ExecuteSync();
                    ( new PostingGeneratorTasks() ).ExecuteSync();
                    ( new HaltGeneratorTasks() ).ExecuteSync();
                    ( new ErrorCleaner() ).ExecuteSync();

                    // doct stays empty unless a DocumentType argument was given.
                    var doct = String.Empty;
                    if( Kz<DocumentType>.Is ) {
                        doct = Kz<DocumentType>.As;
                    }

                    var unclosedTask = new GTINRepoUnclosedTask( doct );
                    // Wait is called before leaving the try block, so the elapsed time and the
                    // mutex release in finally come after it returns.
                    unclosedTask.Execute();
                    unclosedTask.Wait();

                } catch( ApplicationException eax ) {
                    GTINUtils.Trace( Kz.Log, eax.Message );
                } catch( Exception ex ) {
                    GTINUtils.Trace( Kz.Log, ex.ToString() );
                } finally {
                    stopWatch.Stop();
                    GTINUtils.Trace( Kz.Log, "Выполение завершено. Время работы: {0}", stopWatch.Elapsed );
                    GTINNlogTracer.Wait();
                    // Release is skipped when the mutex was never acquired.
                    ReleaseGlobalMutex();
                }
                return;
            }
            
            var service = new GTINEfClientService();
            if( Environment.UserInteractive ) {
                Trace.WriteLine( "Environment.UserInteractive == true" );
                CheckVersion();

                // Ctrl+C and a key press both end in service.Stop.
                ConsoleCancelEventHandler cancelHandler = ( o, e ) => { service.Stop(); };

                Console.CancelKeyPress += cancelHandler;

                service.Start();

                System.Console.WriteLine( "Running service, press a key to stop" );
                System.Console.ReadKey();

                service.Stop();

                System.Console.WriteLine( "Service stopped. Goodbye." );

            } else {
                Trace.WriteLine( "ServiceBase.Run..." );
                ServiceBase.Run( new ServiceBase[] { service } );
            }
        }
        private static String GetMutexName()
        {
            // For example, a hash code of 12345 gives "KizClient12345"; a negative hash keeps its
            // minus sign.
            var connStr = Kz<ConnectionString>.As;

            var mutexName =
                String.Format(
                    "KizClient{0}"
                    , connStr.GetHashCode()
                );

            return mutexName;
        }
        private static void GetMutex()
        {
            mutexName = GetMutexName();
            GTINUtils.Trace( Kz.Log, "MutexName = {0}", mutexName );

            // createdNew starts true so that a successful wait on an existing mutex counts as
            // owning it.
            var createdNew = true;

            try {
                globalMutex = Mutex.OpenExisting( mutexName );
                var timeout = 10;
                GTINUtils.Trace( Kz.Log, "Приложение уже запущено, ожидаем завершение в течение {0} секунд", timeout );
                // The 10 second timeout becomes 10000 ms.
                if( ! globalMutex.WaitOne( timeout * 1000 ) ) {
                    createdNew = false;
                }
            } catch( Exception ) {
                // OpenExisting threw, so a new mutex is created and initially owned. createdNew
                // comes back false if another process created it in the meantime.
                globalMutex = new Mutex( true, mutexName, out createdNew );
            }

            mutexOwned = createdNew;

            if( ! createdNew ) {
                throw new ApplicationException( "Приложение уже запущено, текущий сеанс будет завершен." );
            }
        }
        private static void ReleaseGlobalMutex()
        {
            // ReleaseMutex is called only while owned, and mutexOwned is cleared so a second call
            // does nothing.
            if( globalMutex != null && mutexOwned ) {
                globalMutex.ReleaseMutex();
                mutexOwned = false;
            }
        }

        private static void Install( String pathToService )
        {
            try {
                ManagedInstallerClass.InstallHelper( new[] { pathToService } );
                System.Console.WriteLine( "Success to install service" );
            } catch {
                System.Console.WriteLine( "Failed to install service" );
            }
        }
        private static void Uninstall( String pathToService )
        {
            try {
                // "/u" switches InstallHelper to uninstalling the service at that path.
                ManagedInstallerClass.InstallHelper( new[] { "/u", pathToService } );
                System.Console.WriteLine( "Success to uninstall service" );
            } catch {
                System.Console.WriteLine( "Failed to uninstall service" );
            }
        }
        private static void Main( String[] args )
        {
            try {
                Trace.WriteLine("Main");
                _Main( args );

            } catch( OldVersionException ) {
                Trace.WriteLine("catch( OldVersionException )");
                // Uses the update client stored by CheckVersion to prepare and launch the updater.
                var clientUpdater = m_F3TailKIZClientUHC.GetClientUpdater();
                clientUpdater.Prepare();
                m_F3TailKIZClientUHC.StartUpdater();

            } catch( UpdateInProgressException ) {
                Trace.WriteLine( "catch( UpdateInProgressException )" );
                System.Console.WriteLine( "Происходит обновление" );
                // Exits with code -1 while an update is running.
                Environment.Exit( -1 );

            } catch( Exception ex ) {
                Trace.WriteLine( "catch( Exception ex ) {0}", ex.ToString() );
                System.Console.WriteLine( ex.ToString() );
            }
        }

        private static F3TailKIZClient_LicensedUpdateHostClient2 m_F3TailKIZClientUHC;

        private static Boolean CheckVersion()
        {
            // The singleton is stored for Main's OldVersionException handler, then connected with
            // a 15 second timeout.
            m_F3TailKIZClientUHC = F3TailKIZClient_LicensedUpdateHostClient2.Instance;
            m_F3TailKIZClientUHC.Connect( ConnectToUpdateTimeOutSecond );
            return true;
        }

        private static Int32 ConnectToUpdateTimeOutSecond { get { return 15; } }
    }
}
