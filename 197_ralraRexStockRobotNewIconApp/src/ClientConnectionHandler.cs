/*
 * Wraps one accepted TCP client with its stream and an assigned number, and serializes writes to
 * that stream.
 */
using ralraRex.MetaData.Core;
using System.Net.Sockets;

namespace ralraRex.StockRobot.NewIcon.App
{
    public class ClientConnectionHandler
    {
        public NetworkStream ClientStream;
        public TcpClient ClientSocket;
        public int ClientNumber;

        /// <summary>
        /// Must run before SendMessage, which reads the ClientSocket and ClientStream fields set
        /// here.
        /// </summary>
        public void StartClient( TcpClient clientSocket, int number )
        {
            ClientSocket = clientSocket;
            ClientStream = clientSocket.GetStream();
            ClientNumber = number;

            Logger.Info( $"Client №{ClientNumber} connected" );
        }

        public void SendMessage( byte[] data )
        {
            if ( !ClientSocket.Connected ) return;

            // Both the broadcast path and the routed-reply path call this method, so the lock
            // keeps concurrent writes from interleaving on one stream.
            lock ( this )
            {
                ClientStream.Write( data, 0, data.Length );
            }
        }
    }
}
