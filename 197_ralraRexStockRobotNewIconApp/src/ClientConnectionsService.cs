/*
 * Accepts TCP clients, forwards every message they send to the robot side through
 * ServerConnectionService, and sends replies back to the client that sent the matching
 * transaction. Start must run first. It hands this object to the server service, then starts one
 * thread that accepts connections and one that polls all clients every 100 ms. Two pieces of state
 * are shared: the handler list, guarded by locking the list itself, and _AnswerTo, which maps a
 * TransactionID to its sender. _AnswerTo is filled when a client message is read and consulted
 * when SendAnswerMessage gets a reply. Whichever loop first sees a disconnected client drops it
 * from the list.
 */
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ralraRex.StockRobot.NewIcon.App
{
    public class ClientConnectionsService
    {
        private readonly TcpListener _listener;
        private readonly IList<ClientConnectionHandler> _clientHandlers;
        private readonly int _portNumber;
        private readonly ServerConnectionService _serverConnectionService;
        /// <summary>
        /// Maps the TransactionID found in a client's XML message to the client that sent it;
        /// entries not used for over a day are purged.
        /// </summary>
        private readonly Dictionary<string, AnswerToItem> _AnswerTo;

        public ClientConnectionsService( ServerConnectionService serverConnectionService )
        {
            _serverConnectionService = serverConnectionService;
            // The port comes from the TcpListenerPort app setting, or 1111 when that setting is
            // absent; a non-numeric value makes Convert.ToInt32 throw in the constructor.
            _portNumber = Convert.ToInt32( ConfigurationManager.AppSettings[ "TcpListenerPort" ] ?? "1111" );
            _clientHandlers = new List<ClientConnectionHandler>();
            _listener = new TcpListener( IPAddress.Any, _portNumber );

            _AnswerTo = new Dictionary<string, AnswerToItem>();
        }

        /// <summary>
        /// запуск сервиса
        /// </summary>
        public void Start()
        {
            // The server service is given this reference before clients are accepted, so its read
            // handler can already route replies.
            _serverConnectionService.Start(this);
            _listener.Start();
            Logger.Info( $"Clients listener started on port {_portNumber}" );

            // Both loops run forever on separate threads.
            new Thread(_listenNewClientConnection).Start();
            new Thread(_listenAllClients).Start();
        }

        /// <summary>
        /// отправка запуса всем клиентам
        /// </summary>
        public void SendToEachClient( byte[] data )
        {
            // NUL characters are stripped after decoding, so a buffer holding only NULs sends
            // nothing to anyone.
            string messageString = ASCIIEncoding.UTF8.GetString( data ).Replace( "\0", "" );
            if ( string.IsNullOrEmpty( messageString ) ) return;

            List<ClientConnectionHandler> clients;
            // The loop runs over a copy of the list, so removals below and additions by the accept
            // thread cannot invalidate it.
            lock ( _clientHandlers ) clients = _clientHandlers.ToList();
            foreach ( ClientConnectionHandler client in clients )
            {
                if ( client.ClientSocket.Connected )
                {
                    //попытка отправить сообщение клиенту
                    try
                    {
                        client.SendMessage(ASCIIEncoding.UTF8.GetBytes(messageString));
                        Logger.Info( $"Message to client {client.ClientNumber} sent" );
                    }
                    catch ( Exception ex )
                    {
                        // A failed send to one client is logged and the loop moves on to the
                        // remaining clients.
                        Logger.Error( $"Message to client {client.ClientNumber} sending fail. Reason: {ex.Message}" );
                        Logger.Error( $"{ex}" );
                    }
                }
                else
                {
                    lock ( _clientHandlers ) _clientHandlers.Remove( client );
                    Logger.Info( $"Client {client.ClientNumber} disconnected" );
                }
            }
        }

        private void _listenNewClientConnection()
        {
            while ( true )
            {
                TcpClient clientSocket = this._listener.AcceptTcpClient();

                ClientConnectionHandler clientHandler = new ClientConnectionHandler();
                lock ( _clientHandlers )
                {
                    // The number is the list size plus one at the time of acceptance; for example,
                    // a client accepted while two are listed gets number 3. In the code shown, the
                    // number appears only in log messages.
                    int number = _clientHandlers.Count + 1;
                    clientHandler.StartClient(clientSocket, number);
                    _clientHandlers.Add(clientHandler);
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// слушает все подключения клиентов
        /// проверяет есть ли клиент и есть ли сообщения
        /// </summary>
        private void _listenAllClients()
        {
            while ( true )
            {
                List<ClientConnectionHandler> clients;
                lock ( _clientHandlers ) clients = _clientHandlers.ToList();
                foreach ( ClientConnectionHandler client in clients )
                {
                    if ( client.ClientSocket.Connected ) //проверка подключения
                    {
                        if ( client.ClientStream.DataAvailable ) // наличие сообщения
                        {
                            // The read is sized to the socket's receive buffer, and Array.Resize
                            // then trims the array to the bytes actually read, so no zero padding
                            // is forwarded.
                            int rBufferSize = client.ClientSocket.ReceiveBufferSize;

                            byte[] buffer = new byte[rBufferSize];

                            try
                            {
                                int bytesRead = client.ClientStream.Read( buffer, 0, rBufferSize );
                                Array.Resize( ref buffer, bytesRead );
                                Logger.Info($"Message from client {client.ClientNumber} received");

                                // The sender is recorded before the message is forwarded, so a
                                // reply arriving from the robot can already find its client.
                                StoreSenderOfMessage(buffer, client);
                                _serverConnectionService.SentMessage(buffer);
                            }
                            catch ( Exception ex )
                            {
                                Logger.Error( $"Client {client.ClientNumber} message reading fail. Reason: {ex.Message}" );
                                Logger.Error( $"{ex}" );
                            }
                        }
                    }
                    else
                    {
                        lock ( _clientHandlers ) _clientHandlers.Remove(client);
                        Logger.Info($"Client {client.ClientNumber} disconnected");
                    }
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Takes the TransactionID child of the first Fixuapi element. The first sender of an ID
        /// keeps the mapping and later duplicates are ignored. With no Fixuapi element nothing is
        /// stored. Malformed XML, or a Fixuapi element without a TransactionID, throws and is
        /// logged. The purge runs after every call, including failed ones.
        /// </summary>
        private void StoreSenderOfMessage( byte[] data, ClientConnectionHandler aHandler )
        {
            Logger.Info("StoreSenderOfMessage.");
            string messageString = ASCIIEncoding.UTF8.GetString( data ).Replace( "\0", "" );
            if ( string.IsNullOrEmpty( messageString ) ) return;

            try
            {
                string transactionIDString = System.Xml.Linq.XDocument.Parse(messageString)
                    .Descendants("Fixuapi").Select(e => e.Element("TransactionID").Value).FirstOrDefault();
                if ( !string.IsNullOrWhiteSpace( transactionIDString ) )
                {
                    lock ( _AnswerTo )
                    {
                        if ( !_AnswerTo.ContainsKey( transactionIDString ) )
                        {
                            _AnswerTo.Add( transactionIDString, AnswerToItem.Create( aHandler ) );
                            Logger.Info( $"_AnswerTo.Add {transactionIDString}  to ClientNumber: {aHandler.ClientNumber}" );
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                Logger.Error( $"StoreSenderOfMessage. Reason: {ex.Message}" );
                Logger.Error( $"{ex}" );
            }

            this.ClearOldRecOn_AnswerTo();
        }

        private void ClearOldRecOn_AnswerTo()
        {
            try
            {
                // For example, when called at noon, this removes every entry whose LastUsed is
                // earlier than noon of the previous day.
                DateTime dtObsolete = DateTime.Now.AddDays( -1 );

                var recForRemove = _AnswerTo.Where( x => x.Value.LastUsed < dtObsolete )
                    .Select( x => x.Key );

                // The keys are copied to a list first, because removing from a dictionary while
                // enumerating it would throw.
                recForRemove.ToList().ForEach( x => { _AnswerTo.Remove( x ); } );
            }
            catch ( Exception ex )
            {
                Logger.Error( $"ClearOldRecOn_AnswerTo : {ex.Message}" );
                Logger.Error( $"{ex}" );
            }
        }

        /// <summary>
        /// NUL characters are stripped after decoding, the same as on the other paths, before the
        /// string overload does the routing.
        /// </summary>
        public bool SendAnswerMessage( byte[] data )
        {
            return this.SendAnswerMessage( ASCIIEncoding.UTF8.GetString( data ).Replace( "\0", "" ) );
        }

        /// <summary>
        /// Returns true only when the message parses, carries a TransactionID known to _AnswerTo,
        /// and handing it to that client's handler does not throw. Every other case, including
        /// empty text or an unknown ID, returns false.
        /// </summary>
        public bool SendAnswerMessage( string messageString )
        {
            Logger.Info( "SendAnswerMessage." );
            Logger.Info( messageString );
            if ( !string.IsNullOrEmpty( messageString ) )
            {
                try
                {
                    string transactionIDString = System.Xml.Linq.XDocument.Parse(messageString)
                        .Descendants("Fixuapi").Select(e => e.Element("TransactionID").Value).FirstOrDefault();
                    if ( !string.IsNullOrWhiteSpace( transactionIDString ) && _AnswerTo.ContainsKey( transactionIDString ) )
                    {
                        ClientConnectionHandler aHandler = null;
                        lock ( _AnswerTo )
                        {
                            // Refreshing LastUsed here keeps a transaction that still gets replies
                            // from being removed by the one-day purge.
                            aHandler = _AnswerTo[transactionIDString].UpdateLastUsed().ClientConnectionHandler;
                        }

                        Logger.Info( $"SendAnswerMessage -> messageString" );
                        Logger.Info( $"{messageString}" );
                        byte[] aData = ASCIIEncoding.UTF8.GetBytes(messageString);
                        aHandler.SendMessage( aData );
                        return true;
                    }
                }
                catch ( Exception ex )
                {
                    Logger.Error( $"StoreSenderOfMessage. Reason: {ex.Message}" );
                    Logger.Error( $"{ex}" );
                }
            }

            return false;
        }
    }
}
