/*
 * Broadcasts the request token and gathers every distinct server that answers with the response
 * token, then reports them together through ServerFound. Start stores the target address in a
 * static field and runs a new instance. Run sends once and arms a receive, and each reply callback
 * records the sender, sends again and rearms the receive. A one-shot timer, restarted on each
 * receive, and a countdown of callbacks end the search. Whichever comes first closes the socket
 * and raises the event only if some address was collected.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ralraRex.Communication.UdpLocator
{
    public class UdpLocatorClientMultiple : UdpLocator
    {
        private bool closed;

        private int millisecondsTimeout = 1000;
        public int MillisecondsTimeout
        {
            get { return millisecondsTimeout; }
            set { millisecondsTimeout = value; }
        }

        /// <summary>
        /// Caps receive callbacks per search; Init copies it into Count.
        /// </summary>
        private int attemptCount = 20;
        public int AttemptCount
        {
            get { return attemptCount; }
            set { attemptCount = value; }
        }

        private int clientPort;
        private IPAddress serverIp;
        /// <summary>
        /// Shared by all instances; set by Start and read by Init as the broadcast target.
        /// </summary>
        private static IPAddress ipAddress;

        public IPAddress ServerIp
        {
            get { return serverIp; }
        }

        UdpClient udpClient;
        private Timer timer;
        private IPEndPoint broadCastIPEndPoint;

        private UdpLocatorClientMultiple(int clientPort, int port)
            : base(port)
        {
            this.clientPort = clientPort;
        }
        public event EventHandler<MultipleServersFoundEventArgs> ServerFound;

        int Count;

        /// <summary>
        /// Keyed by the address string, so a server answering many times is stored once.
        /// </summary>
        public Hashtable ips;

        //Метод для получения ответа от сервера
        // The timer closes the socket on another thread, so a reply and the timeout are handled
        // one at a time.
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void ReceivedCallback(IAsyncResult ar)
        {
            // With the default 20, nineteen replies are read; the twentieth callback closes and
            // reports without reading its datagram.
            this.Count--;
            if (this.Count == 0 && !this.closed)
            {
                this.Close();
                if (this.ips.Count > 0) {
                    this.OnServerFound(new MultipleServersFoundEventArgs(this.ips));
                }
                return;
            }
            // A receive still pending when the socket closes calls back anyway; this drops it.
            if (this.closed) 
            {
                return;
            }
            // Место для ответа
            IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
            // Так как порт удаленного узла нам не известен, то применяем небезопасный метод получения сообщения
            byte[] receivedBytes = this.udpClient.EndReceive(ar, ref endPoint);
            // Если ответ верный, то переносим ip-адрес ответа в список найденных серверов
            if (IsResponceToken(receivedBytes))
            {
                this.serverIp = endPoint.Address;
                if (!this.ips.ContainsKey(endPoint.Address.ToString()))
                {
                    this.ips.Add(endPoint.Address.ToString(), endPoint.Address);
                }
            }
            // Each answer, valid or not, triggers a fresh broadcast before waiting again.
            this.Send();
            this.BeginReceive();
        }

        /// <summary>
        /// Evennt
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnServerFound(MultipleServersFoundEventArgs e)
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
            // Restarts the one-shot timeout: a quiet gap longer than millisecondsTimeout ends the
            // search.
            this.timer.Change(this.millisecondsTimeout, Timeout.Infinite);
            this.udpClient.BeginReceive(this.ReceivedCallback, this.udpClient);
        }

        /// <summary>
        /// Locks the instance so it cannot interleave with ReceivedCallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void TimeoutCallback(object state)
        {
            // Skips when the countdown or an earlier call already closed the search.
            if (this.closed)
            {
                return;
            }
            this.Close();
            if (this.ips.Count > 0)
            {
                this.OnServerFound(new MultipleServersFoundEventArgs(this.ips));
            }
        }
        private void Init()
        {
            this.Count = this.attemptCount;
            this.serverIp = null;
            this.closed = false;
            this.broadCastIPEndPoint = new IPEndPoint(ipAddress, this.Port);
            this.udpClient = new UdpClient(this.clientPort);
            // Created disabled; BeginReceive arms it.
            this.timer = new Timer(this.TimeoutCallback, null, Timeout.Infinite, Timeout.Infinite);
            // Needed to send to a broadcast address; otherwise Send throws.
            this.udpClient.EnableBroadcast = true;
        }
        private void Close()
        {
            this.closed = true;
            this.timer.Dispose();
            this.udpClient.Close();
        }
        private static UdpLocatorClientMultiple instance;
        public static void Start(IPAddress ip, int clientPort, int port, EventHandler<MultipleServersFoundEventArgs> handler)
        {
            ipAddress = ip;
            instance = new UdpLocatorClientMultiple(clientPort, port);
            instance.ServerFound += handler;
            instance.Run();
        }
        public void Run()
        {
            // A fresh table per run, so earlier results are not carried over.
            this.ips = new Hashtable();
            this.Init();
            this.Send();
            // Returns at once; results arrive later on callback threads.
            this.BeginReceive();            
        }
    }
}
