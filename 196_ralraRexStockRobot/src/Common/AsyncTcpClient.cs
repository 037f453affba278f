/*
 * Asynchronous TCP link built on TcpClient Begin/End calls. Connect starts the connect; OnConnect
 * stores the stream, raises Connected and starts a read loop in which OnRead decodes each chunk,
 * raises DataReaded and reads again. Write sends encoded text, and OnWrite reports it. The current
 * client and stream are shared with callback threads under _sync, and callbacks check that their
 * client is still current, so a closed or replaced connection changes nothing. Most events are
 * raised on thread-pool callback threads.
 */
namespace ralraRex.StockRobot.Common
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    using ralraRex.StockRobot.Utils;

    /// <summary>
    /// The TCP connection to a robot: connects, reads and writes asynchronously and reports each
    /// step by an event. Text is sent and received in the given encoding.
    /// </summary>
    public class AsyncTcpClient
    {
        private readonly IPAddress _address;
        private readonly string _hostName;
        private readonly int _port;
        private readonly Encoding _encoding;
        /// <summary>
        /// One buffer serves every read; its text is decoded and handed out before the next read
        /// starts, and each DataReaded carries whatever one read returned, up to the buffer length.
        /// </summary>
        private readonly byte[] _readBuffer;
        private readonly object _sync = new object();
        private TcpClient _tcpClient;
        private NetworkStream _stream;

        public AsyncTcpClient(IPAddress address, int port, Encoding encoding, int readBufferLength)
            : this(port, encoding, readBufferLength)
        {
            // Only one of _address and _hostName is set; Connect uses the address when it is not
            // null.
            _address = address;
        }

        public AsyncTcpClient(string hostName, int port, Encoding encoding, int readBufferLength)
            : this(port, encoding, readBufferLength)
        {
            _hostName = hostName;
        }

        private AsyncTcpClient(int port, Encoding encoding, int readBufferLength)
        {
            _port = port;
            _encoding = encoding;
            _readBuffer = new byte[readBufferLength];
        }

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        public event EventHandler<DataReadEventArgs> DataReaded;

        public event EventHandler<DataWriteEventArgs> DataWritted;

        public event EventHandler<ExceptionEventArgs> ClientConnectException;

        public event EventHandler<ExceptionEventArgs> ClientWriteException;

        public void Connect()
        {
            try
            {
                var client = new TcpClient();
                lock (_sync)
                {
                    // The new client is made current before the connect starts, so OnConnect can
                    // tell whether it was replaced in the meantime.
                    _tcpClient = client;
                }

                if (_address != null)
                {
                    client.BeginConnect(_address, _port, OnConnect, client);
                }
                else
                {
                    client.BeginConnect(_hostName, _port, OnConnect, client);
                }
            }
            catch (Exception ex)
            {
                // Errors thrown before the connect starts, e.g. a port outside 0 to 65535, are
                // reported through this event instead of being thrown.
                Fire(ClientConnectException, new ExceptionEventArgs(ex));
            }
        }

        public void Disconnect()
        {
            TcpClient client;
            lock (_sync)
            {
                // The client is taken and cleared under the lock, so a second call or a later
                // OnRead finds no current client and Disconnected is not raised twice.
                client = _tcpClient;
                _tcpClient = null;
                _stream = null;
            }

            if (client == null)
            {
                return;
            }

            client.Close();
            Fire(Disconnected, EventArgs.Empty);
        }

        public void Write(string data)
        {
            Write(_encoding.GetBytes(data), data);
        }

        /// <summary>
        /// Writes bytes as they are (a frame already encoded).
        /// </summary>
        public void Write(byte[] bytes)
        {
            Write(bytes, _encoding.GetString(bytes));
        }

        private void Write(byte[] bytes, string data)
        {
            try
            {
                // The field is read once, so a concurrent Disconnect cannot null it between the
                // check and BeginWrite; without a connection, the exception goes to
                // ClientWriteException, not to the caller.
                var stream = _stream;
                if (stream == null)
                {
                    throw new InvalidOperationException("Нет соединения с устройством");
                }

                // The stream travels in the state object, so OnWrite ends the write on the stream
                // it began on.
                stream.BeginWrite(bytes, 0, bytes.Length, OnWrite, new DataWriteEventArgs(data, stream));
            }
            catch (Exception ex)
            {
                Fire(ClientWriteException, new ExceptionEventArgs(ex));
            }
        }

        private void OnConnect(IAsyncResult ar)
        {
            var client = (TcpClient)ar.AsyncState;
            try
            {
                client.EndConnect(ar);
                lock (_sync)
                {
                    // Disconnect or a later Connect ran during the connect, so this client is
                    // closed without any event.
                    if (_tcpClient != client)
                    {
                        client.Close();
                        return;
                    }

                    _stream = client.GetStream();
                }
            }
            catch (Exception ex)
            {
                client.Close();
                Fire(ClientConnectException, new ExceptionEventArgs(ex));
                return;
            }

            Fire(Connected, EventArgs.Empty);
            // If Disconnect ran just before this line, _stream is null, BeginRead fails, and Lost
            // finds the client no longer current and does nothing.
            BeginRead(client, _stream);
        }

        private void BeginRead(TcpClient client, NetworkStream stream)
        {
            try
            {
                stream.BeginRead(_readBuffer, 0, _readBuffer.Length, OnRead, client);
            }
            catch (Exception)
            {
                Lost(client);
            }
        }

        private void OnRead(IAsyncResult ar)
        {
            var client = (TcpClient)ar.AsyncState;
            int length;
            NetworkStream stream;
            try
            {
                stream = client.GetStream();
                length = stream.EndRead(ar);
            }
            catch (Exception)
            {
                Lost(client);
                return;
            }

            if (length == 0)
            {
                // the robot closed the connection
                Lost(client);
                return;
            }

            Fire(DataReaded, new DataReadEventArgs(_encoding.GetString(_readBuffer, 0, length)));
            BeginRead(client, stream);
        }

        private void OnWrite(IAsyncResult ar)
        {
            var args = (DataWriteEventArgs)ar.AsyncState;
            try
            {
                args.Stream.EndWrite(ar);
            }
            catch (Exception ex)
            {
                // A failed write is reported but does not close the connection, and DataWritted is
                // not raised.
                Fire(ClientWriteException, new ExceptionEventArgs(ex));
                return;
            }

            Fire(DataWritted, args);
        }

        private void Lost(TcpClient client)
        {
            lock (_sync)
            {
                // Stale callbacks stop here, so Disconnected is raised once per connection.
                if (_tcpClient != client)
                {
                    return;
                }

                _tcpClient = null;
                _stream = null;
            }

            client.Close();
            Fire(Disconnected, EventArgs.Empty);
        }

        private void Fire<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            // The handler is a copy taken at the call, so a concurrent unsubscribe cannot null it
            // between the check and the call.
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void Fire(EventHandler handler, EventArgs e)
        {
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
