/*
 * Entry point that runs the program either as a Windows service or as a console session hosting
 * the same service. Main wraps _Main so that update-related exceptions start an updater or exit.
 * _Main reads the arguments, handles the install, uninstall and document-signing modes, and
 * otherwise builds the Autofac container and starts the service. CheckVersion stores the update
 * host client in a static field, which the OldVersionException handler in Main reads later.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;
using Autofac;
using ralraRex.Hosts;
using ralraRex.Kiz.AppConsole;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;

namespace ralraRex.Kiz.Server.BaseServer
{
	class Program
	{
		/// <summary>
		/// The modes are checked in order (install, uninstall, signing). The first flag that is set
		/// wins and returns after a key press, so the service never starts in that run.
		/// </summary>
		static void _Main( string[] args )
		{
			ConsoleCancelEventHandler cancelHandler = null;

			Kz.Console.ParseArguments( args );
			if( Kz<Install>.Is ) {
				Trace.WriteLine("Kz.Console<Install>.Is == true");
				CheckVersion();
				Install( Assembly.GetExecutingAssembly().Location );
				System.Console.ReadKey();
				return;
			}

			if( Kz<Uninstall>.Is ) {
				Trace.WriteLine("Kz.Console<Uninstall>.Is == true");
				Uninstall( Assembly.GetExecutingAssembly().Location );
				System.Console.ReadKey();
				return;
			}

			if( Kz<SigningDocument>.Is ) {
				GTINNlogTracer.Run();
				Trace.WriteLine( "Kz.Console<SigningDocument>.Is == true" );
				System.Console.WriteLine( GTINCertificate.SigningDocument( Kz.Cert, Kz<SigningDocument>.As, true ) );
				System.Console.ReadKey();
				return;
			}



			// Both the interactive and the service paths share this container, and the service
			// receives the resolver rather than the container itself.
			var container = AutofacConfig.Build();
			var resolver = new Resolver(container);

			var service = new GTINEfApiService(resolver);
			// A console launch starts the service directly here. Otherwise the service control
			// manager hosts it through ServiceBase.Run.
			if( Environment.UserInteractive ) {
				Trace.WriteLine("Environment.UserInteractive == true");
				CheckVersion();
				if( cancelHandler == null )
					cancelHandler = (o, e) => { ((ServiceBase)service).Stop(); };

				// Ctrl+C stops the service through the same Stop call that runs after a key press.
				Console.CancelKeyPress += cancelHandler;
				service.Start();

				Console.WriteLine( "Running service, press a key to stop" );
				Console.ReadKey();

				((ServiceBase)service).Stop();

				Console.WriteLine( "Service stopped. Goodbye." );
			}
			else {
				Trace.WriteLine("ServiceBase.Run..." );
				ServiceBase.Run( new ServiceBase[] { service } );
			}
		}

		/// <summary>
		/// Runs the installer classes found in the given assembly, such as
		/// GTINServerServiceInstaller below. Any exception becomes a single console line with no
		/// details.
		/// </summary>
		private static void Install( string pathToService )
		{
			try {
				ManagedInstallerClass.InstallHelper( new string[] { pathToService } );
				Console.WriteLine( "Success to install service" );
			}
			catch {
				Console.WriteLine( "Failed to install service" );
			}
		}

		private static void Uninstall( string pathToService )
		{
			try {
				// The "/u" switch makes InstallHelper uninstall instead of install.
				ManagedInstallerClass.InstallHelper( new string[] { "/u", pathToService } );
				Console.WriteLine( "Success to uninstall service" );
			}
			catch {
				Console.WriteLine( "Failed to uninstall service" );
			}
		}


		/// <summary>
		/// Assigned only in CheckVersion.
		/// </summary>
		static F3TailKIZServer_LicensedUpdateHostClient2 m_F3TailKIZServerUHC;

		/// <summary>
		/// The two update exceptions are caught before the general handler, so they get their own
		/// handling instead of being printed.
		/// </summary>
		private static void Main( string[] args )
		{
			try {
				Trace.WriteLine("Main");
				_Main( args );
			}
			catch( OldVersionException ) {
				Trace.WriteLine("catch( OldVersionException )");
				// For an outdated version, the updater is prepared and started in place of the
				// service.
				ClientUpdater2 updater = ((UpdateHostClient2)m_F3TailKIZServerUHC).GetClientUpdater();
				updater.Prepare();
				((UpdateHostClient2)m_F3TailKIZServerUHC).StartUpdater();
			}
			catch( UpdateInProgressException ) {
				Trace.WriteLine("catch( UpdateInProgressException )");
				Console.WriteLine( "Происходит обновление" );
				// Exits with -1 so the caller sees a failure code while the update runs.
				Environment.Exit( -1 );

			}
			catch ( Exception ex ) {
				Trace.WriteLine( "catch( Exception ex ) {0}", ex.ToString() );
				Console.WriteLine( ex.ToString() );
				// Waits for Enter so the printed exception stays visible in the console.
				Console.ReadLine();
			}
		}


		/// <summary>
		/// Always returns true, so the return value carries no outcome of the check.
		/// </summary>
		private static bool CheckVersion()
		{
			m_F3TailKIZServerUHC = F3TailKIZServer_LicensedUpdateHostClient2.Instance;
			((UpdateHostClient2)m_F3TailKIZServerUHC).Connect( ConnectToUpdateTimeOutSecond );
			((UpdateHostClient2)m_F3TailKIZServerUHC).Disconnect();
			return true;
		}

		/// <summary>
		/// Connection timeout in seconds passed to Connect.
		/// </summary>
		private static int ConnectToUpdateTimeOutSecond {
			get { return 15; }
		}
	}

	/// <summary>
	/// Helper to install service.
	/// </summary>
	[RunInstaller ( true )]
	public class GTINServerServiceInstaller : GTINServerMounter
	{
		public GTINServerServiceInstaller()
		     : base( "gtin-ef-api", "gtin-ef-api", "Обеспечивает работу с ГИС \"Маркировка\"" )
		{
		}
	}
}
