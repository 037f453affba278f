/*
 * Collects the machine name, the process name and the first IPv4 address of this computer for the
 * change log, once when cache is true or on every call otherwise.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;

namespace ralraRex.MetaData.ChangeLog
{
    /// <summary>
    /// Компьютер и программа журнала изменений.
    /// </summary>
    public class HostInfoProvider : IHostInfoProvider
    {
        private readonly bool cache;
        private HostInfo cached;

        /// <param name="cache">true - сведения собираются один раз.</param>
        public HostInfoProvider(bool cache)
        {
            this.cache = cache;
        }

        public HostInfo GetHostInfo()
        {
            if (cache && cached != null)
                return cached;
            HostInfo info = new HostInfo();
            info.MachineName = Environment.MachineName;
            info.Application = Process.GetCurrentProcess().ProcessName;
            try
            {
                // Only IPv4 addresses count. A host with no IPv4 address, or a failed lookup,
                // leaves IpAddress null.
                IPAddress address = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                info.IpAddress = address == null ? null : address.ToString();
            }
            catch (SocketException)
            {
                info.IpAddress = null;
            }
            // Only a complete result is stored. With cache false, every call repeats the DNS
            // lookup.
            if (cache)
                cached = info;
            return info;
        }
    }
}
