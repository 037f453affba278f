/*
 * Forwards server notifications and client-list changes to a remote-control client.
 * RemoteControlClientNotify calls the client's ServerNotify method.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public class RemoteControlHostClientWrapper : LicensedUpdateHostClientWrapper2
	{
		private readonly IRemoteControlHostClient _client;
		public RemoteControlHostClientWrapper(IHostClient client) : base(client)
		{
			_client = (IRemoteControlHostClient)client;
		}

		public void RemoteControlClientNotify(EventArgs e)
		{
			RemotingOperation(() => _client.ServerNotify(e));
		}

		public void ClientsChanged(EventArgs e)
		{
			RemotingOperation(() => _client.ClientsChanged(e));
		}
	}
}
