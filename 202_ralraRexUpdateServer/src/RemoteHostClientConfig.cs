/*
 * Reads and writes the server host and port under the keys ServerHost and ServerPort of an
 * IAppSettings store. The private constructor makes Read the only way to obtain an instance.
 */
using System;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Настройки клиента
    /// </summary>
    [Serializable]
    public class RemoteHostClientConfig
    {
        string _serverHost;
        int _serverPort;

        public string ServerHost
        {
            get { return _serverHost; }
        }
        public int ServerPort
        {
            get
            {
                // A port read as 0 is replaced by 666.
                if (_serverPort == 0)
                    return 666;
                return _serverPort;
            }
        }

        RemoteHostClientConfig() { }

        public static RemoteHostClientConfig Read(IAppSettings manager)
        {
            RemoteHostClientConfig result = new RemoteHostClientConfig();
            result._serverHost = manager.GetValue("ServerHost");
            result._serverPort = ralraRex.MetaData.Core.Utils.GetInt(manager.GetValue("ServerPort"));
            return result;
        }

        public static void Write(IAppSettings settings, string host, int port)
        {
            settings.SetValue("ServerHost", host);
            // Format "0" writes plain digits with no group separators, so 8080 becomes "8080".
            settings.SetValue("ServerPort", port.ToString("0"));
        }
    }
}
