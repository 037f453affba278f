/*
 * Gives the metadata layer its connection string by reading ConnectionString from the server
 * object on every access, without caching. With the IPC proxy that Program passes in, each read
 * asks the parent process.
 */
using ralraRex.UpdateServer;

namespace ralraRex.SkladAPI
{
    internal class RemoteConfigConnectionStringProvider : ralraRex.MetaData.Server.IConnectionStringProvider
    {
        private readonly ralraRex.UpdateServer.ISkladAPIService _server;

        public RemoteConfigConnectionStringProvider(ralraRex.UpdateServer.ISkladAPIService server)
        {
            _server = server;
        }

        public string ConnectionString { get { return _server.ConnectionString; } }
    } // RemoteConfigConnectionStringProvider
}
