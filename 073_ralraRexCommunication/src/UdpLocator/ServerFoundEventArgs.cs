/*
 * Event data carrying one server IP address, set at construction and exposed read-only.
 */
using System;
using System.Net;

namespace ralraRex.Communication.UdpLocator
{
    public class ServerFoundEventArgs : EventArgs
    {
        private IPAddress serverIp;
        public IPAddress ServerIp
        {
            get
            {
                return serverIp;
            }
        }
        public ServerFoundEventArgs(IPAddress serverIp)
        {
            this.serverIp = serverIp;
        }
    }

}
