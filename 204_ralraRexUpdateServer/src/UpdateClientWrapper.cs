/*
 * Wraps the older update client interface. Reading the client type or version, and sending server
 * messages, each make a separate guarded remote call.
 */
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public class UpdateClientWrapper : HostClientWrapper
	{
		private readonly IUpdateHostClient _updateHostClient;
		public UpdateClientWrapper(IHostClient client) : base(client)
		{
			_updateHostClient = (IUpdateHostClient)client;
		}

		public ClientType GetClientType()
		{
			return RemotingOperation(() => _updateHostClient.ClientType);
		}

		public VersionNumber GetVersion()
		{
			return RemotingOperation(() => _updateHostClient.Version);
		}

		public void ServerMessage(System.EventArgs e)
		{
			RemotingOperation(() => _updateHostClient.ServerMessage(e));
		}
	}
}
