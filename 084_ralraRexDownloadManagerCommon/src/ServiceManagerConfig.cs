/*
 * Reads and writes the service host and port kept in app settings, using 671 whenever the stored
 * port reads as 0.
 */
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common
{
    public class ServiceManagerConfig
    {
        private string _serviceHost;
        private int _servicePort;

        public string ServiceHost
        {
            get { return _serviceHost; }
        }

        public int ServicePort
        {
            // A stored 0 gives 671; 8080 gives 8080.
            get { return _servicePort == 0 ? 671 : _servicePort; }
        }

        public static ServiceManagerConfig Read(IAppSettings manager)
        {
            var settings = new ServiceManagerConfig();
            settings._serviceHost = manager.GetValue("ServiceHost");
            settings._servicePort = Utils.GetInt(manager.GetValue("ServicePort"));
            return settings;
        }

        public static void Write(IAppSettings manager, string host, int port)
        {
            manager.SetValue("ServiceHost", host);
            // Format "0" writes the port as plain digits, for example 8080 as "8080", which Read
            // parses back.
            manager.SetValue("ServicePort", port.ToString("0"));
        }
    }
}
