/*
 * Holds one proxy setting: its kind, host, port, user name and password. Each property reads and
 * writes its private field directly, with no checks, so null strings or any port number, including
 * zero or negative, are kept as given.
 */
namespace ralraRex.Communication
{
    public class ProxyTypeEx
    {
        private EProxyType proxyType;
        private string server;
        private int server_port;
        private string user;
        private string password;

        public EProxyType ProxyType
        {
            get
            {
                return proxyType;
            }

            set
            {
                proxyType = value;
            }
        }


        public string Server
        {
            get
            {
                return server;
            }

            set
            {
                server = value;
            }
        }


        public int Server_port
        {
            get
            {
                return server_port;
            }

            set
            {
                server_port = value;
            }
        }


        public string User
        {
            get
            {
                return user;
            }

            set
            {
                user = value;
            }
        }


        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                password = value;
            }
        }
    }
}
