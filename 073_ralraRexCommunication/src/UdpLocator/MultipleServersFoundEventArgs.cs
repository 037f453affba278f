/*
 * Event data that carries a Hashtable of addresses in a public field.
 */
using System;
using System.Collections;

namespace ralraRex.Communication.UdpLocator
{
    public class MultipleServersFoundEventArgs : EventArgs
    {
        public Hashtable IPs;
        public MultipleServersFoundEventArgs(Hashtable IPs)
        {
            this.IPs = IPs;
        }
    }
}
