/*
 * Sets up logging and global exception logging, creates the server-side service and the client
 * service linked to it, and starts them. Console.ReadKey then keeps Main from returning while the
 * listener threads run.
 */
using ralraRex.MetaData.Core;
using System;
using System.Threading;
using System.Diagnostics;

namespace ralraRex.StockRobot.NewIcon.App
{
    static class Program
    {
        private static ServerConnectionService _serverConnectionService;
        private static ClientConnectionsService _clientConnectionsService;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main( string[] args )
        {
            // Exceptions thrown during setup and startup are logged here; exceptions on the
            // listener threads do not pass through this block.
            try
            {
                InitProgram();

                _serverConnectionService = new ServerConnectionService();
                _clientConnectionsService = new ClientConnectionsService(_serverConnectionService);

                //listen all- loop 
                _clientConnectionsService.Start();

                Console.ReadKey();
            }
            catch ( Exception ex )
            {
                Logger.Error( "catch( Exception ex )" );
                Logger.Error( $"{ex}" );
            }
        }

        private static void InitProgram()
        {
            // The logging configuration is checked first, so the following Info and any later
            // errors are written.
            Logger.CheckLogConfig( "NLog.config" );

            Logger.Info( $"InitProgram()" );

            // C# overload resolution picks the right ApplicationException for each event's
            // delegate type. One logs Windows Forms thread exceptions, the other any unhandled
            // exception in the application domain.
            System.Windows.Forms.Application.ThreadException += ApplicationException;
            AppDomain.CurrentDomain.UnhandledException += ApplicationException;

            // Trace output is echoed to the console as well.
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
        }

        private static void ApplicationException( object sender, ThreadExceptionEventArgs args )
        {
            Logger.Error( $"Информация о ThreadExceptionEventArgs" );
            Logger.Error( $"{args.Exception}" );
        }

        private static void ApplicationException( object sender, UnhandledExceptionEventArgs args )
        {
            Logger.Error( $"Информация об UnhandledExceptionEventArgs" );
            Logger.Error( $"{args.ExceptionObject}" );
        }
    }
}
