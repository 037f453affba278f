using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ralraRex.Communication.UdpLocator
{
    /// <summary>
    /// Finds the first server that answers the broadcast request token; Start creates a fresh
    /// instance for each call.
    /// </summary>
    public class UdpLocatorClient : UdpLocator
    {
        private bool closed;
        private int clientPort;

        private int millisecondsTimeout = 1000;
        public int MillisecondsTimeout
        {
            get { return millisecondsTimeout; }
            set { millisecondsTimeout = value; }
        }

        private int attemptCount = 3;
        public int AttemptCount
        {
            get { return attemptCount; }
            set { attemptCount = value; }
        }

        private IPAddress serverIp;
        public IPAddress ServerIp
        {
            get { return serverIp; }
        }

        UdpClient udpClient;
        private IPEndPoint broadCastIPEndPoint;

        private UdpLocatorClient(int clientPort, int port)
            : base(port)
        {
            this.clientPort = clientPort;
        }
        public event EventHandler<ServerFoundEventArgs> ServerFound;
        
        //Метод для получения ответа от сервера
        private void ReceivedCallback(IAsyncResult ar)
        {
            // Close disposes the socket, which completes the pending receive, so the callback must
            // stop here instead of calling EndReceive on a closed client.
            if (this.closed)
            {
                return;
            }
            // Место для ответа
            IPEndPoint endPoint = new IPEndPoint(IPAddress.Broadcast, 0);
            // Так как порт удаленного узла нам не известен, то применяем небезопасный метод получения сообщения
            byte[] receivedBytes;
            try
            {
                receivedBytes = this.udpClient.EndReceive(ar, ref endPoint);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            // Если ответ верный, то переносим ip-адрес ответа в соответствующую переменную, создаем и вызываем событие OnServerFound и закрываем соединение
            if (IsResponceToken(receivedBytes))
            {
                // Setting serverIp also ends the send loop in Run, because it checks serverIp
                // after each sleep.
                this.serverIp = endPoint.Address;
                this.OnServerFound(new ServerFoundEventArgs(this.serverIp));
                // Only the first valid reply is reported; the socket is closed, so later replies
                // are never read.
                this.Close();
            }
            else
            {
                // Если указанный ответ неправильный, то снова ожидаем ответ
                this.BeginReceive();
            }
        }
        
        /// <summary>
        /// Evennt
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnServerFound(ServerFoundEventArgs e)
        {
            if (ServerFound != null)
            {
                this.ServerFound(this, e);
            }
        }

        /// <summary>
        /// Метод для поиска в сети необходимого сервера методом широковещательного запроса(мультивещание для всех хостов сети)
        /// </summary>
        private void Send()
        {
            this.udpClient.Send(this.requestToken, this.requestToken.Length, this.broadCastIPEndPoint);
        }

        private void BeginReceive()
        {
            this.udpClient.BeginReceive(this.ReceivedCallback, this.udpClient);
        }
        private void Init()
        {
            this.serverIp = null;
            this.closed = false;
            this.broadCastIPEndPoint = new IPEndPoint(IPAddress.Broadcast, this.Port);
            // Binding to the fixed clientPort means a second Run while the previous socket is
            // still open fails with a socket error.
            this.udpClient = new UdpClient(this.clientPort);
        }
        private void Close()
        {
            this.closed = true;
            this.udpClient.Close();
        }
        private static UdpLocatorClient instance;
        public static void Start(int clientPort, int port, EventHandler<ServerFoundEventArgs> handler)
        {
            // A new instance is created on each call, so each run uses its own ports and handler.
            instance = new UdpLocatorClient(clientPort, port);
            instance.ServerFound += handler;
            instance.Run();
        }
        public void Run()
        {
            this.Init();
            this.BeginReceive();
            // With the defaults, 3 requests one second apart give about 3 seconds before giving
            // up; a count of zero or less sends nothing and closes at once.
            int currentAttemptCount = this.attemptCount;
            while (currentAttemptCount-- > 0 && this.serverIp == null)
            {
                this.Send();
                Thread.Sleep(this.millisecondsTimeout);
            }
            if (this.serverIp == null)
            {
                this.Close();
            }
        }
    }
}
