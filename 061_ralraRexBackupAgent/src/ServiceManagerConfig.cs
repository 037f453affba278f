/*
 * Reads and writes the ServiceHost and ServicePort settings used to reach the backup agent
 * service.
 */
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.BackupAgent {
	public class ServiceManagerConfig {
		string _serviceHost;
		int _servicePort;
		public string ServiceHost {
			get {
				return _serviceHost;
			}
		}
		public int ServicePort {
			get {
				// A stored 0, which is what Read keeps when the setting yields 0, maps to 670, the
				// same default the service listens on.
				if (_servicePort == 0) return 670;
				return _servicePort;
			}
		}	
		public static ServiceManagerConfig Read(IAppSettings manager) {
			return new ServiceManagerConfig {
				_serviceHost = manager.GetValue("ServiceHost"),
				_servicePort = Utils.GetInt(manager.GetValue("ServicePort"))
			};
		}
		public static void Write(IAppSettings manager, string host, int port) {
			manager.SetValue("ServiceHost", host);
			manager.SetValue("ServicePort", port.ToString("0"));
		}
	}
}
