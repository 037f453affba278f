/*
 * Connects the client service to the robot device obtained from RobotManager. Client messages go
 * into the device's write queue, and data the device reads is offered to the client service, which
 * routes it by TransactionID. Start must be called before SentMessage, because SentMessage uses
 * the RobotManager instance that Start sets.
 */
using ralraRex.MetaData.Core;
using ralraRex.StockRobot.Utils;
using Logger = ralraRex.MetaData.Core.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace ralraRex.StockRobot.NewIcon.App
{
    public class ServerConnectionService
    {
        private RobotManager _robotManagerInstance;
        private NewicoDevice _newicoDevice;

        //ссылка на клиентский сервис
        private ClientConnectionsService _clientConnectionsService;

        public void Start( ClientConnectionsService clientConnectionsService )
        {
            _clientConnectionsService = clientConnectionsService;
            try
            {
                _robotManagerInstance = RobotManager.Instance;
                _newicoDevice = _robotManagerInstance.GetDeviceNewico();
                // Removing the handler before adding it keeps OnRead subscribed only once, even if
                // Start runs repeatedly.
                _newicoDevice.ReadHandlerProc -= OnRead;
                _newicoDevice.ReadHandlerProc += OnRead;
            }
            catch ( Exception ex )
            {
                // A failure here is only logged, and Start returns normally with the device fields
                // left unset.
                Logger.Error( $"Connecting to server by RobotManager failed. Reason: {ex.Message}" );
                Logger.Error( $"{ex}" );
            }
        }

        /// <summary>
        /// Only DataReadEventArgs are acted on. When SendAnswerMessage returns false, for example
        /// for an unknown TransactionID, Data on the event args is left as it was.
        /// </summary>
        public void OnRead( object sender, EventArgs e )
        {
            Logger.Info( "OnRead" );
            if ( e == null ) return;
            var dataReadEventArgs = e as DataReadEventArgs;
            if ( dataReadEventArgs == null ) return;

            if ( _clientConnectionsService.SendAnswerMessage( dataReadEventArgs.Data ) )
            {
                Logger.Info( "OnRead -> dataReadEventArgs.Data = null;" );
                dataReadEventArgs.Data = null;
            }
        }

        IList<Guid> _transactionsList = new List<Guid>();

        public void SentMessage( byte[] data )
        {
            //сообщение клиента преобразовать его и переслать переслать роботу
            Logger.Info( "void SentMessage(byte[] data)" );
            // The device is fetched again on every call, and a null result stops the send before
            // anything is queued.
            var device = _robotManagerInstance.GetDeviceNewico();
            if ( device == null )
            {
                Logger.Error( "RobotType.Newico is not ready" );
                return;
            }

            if ( device.IsConnected )
            {
                string messageString = ASCIIEncoding.UTF8.GetString( data ).Replace( "\0", "" );
                if ( string.IsNullOrEmpty( messageString ) ) return;

                // The lock serializes queue writes from callers that use this instance.
                lock (this)
                {
                    try
                    {
                        // The TransactionID is parsed only for the log line. If the XML is
                        // malformed, or a Fixuapi element has no TransactionID, this throws before
                        // WriteToQueue, so such a message is never queued.
                        string transactionIDString = System.Xml.Linq.XDocument.Parse(messageString)
                            .Descendants("Fixuapi").Select(e => e.Element("TransactionID").Value).FirstOrDefault();

                        // The original bytes are queued, including any NULs, rather than the
                        // trimmed string.
                        device.WriteToQueue( data, 0, data.Length );
                        Logger.Info( $"Message to Robot sent (TransactionID: {transactionIDString})" );
                    }
                    catch ( Exception ex )
                    {
                        Logger.Error( $"Message to server sending fail. Reason: {ex.Message}" );
                        Logger.Error( $"{ex}" );
                    }
                }
            }
            else
            {
                Logger.Info( "Server disconnected" );
            }
        }
    }
}
