/*
 * Wraps the second-generation update client, the base of the licensed, download and backup
 * wrappers.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public class UpdateHostClientWrapper2 : HostClientWrapper
	{
		private readonly IUpdateHostClient2 _client;
		public UpdateHostClientWrapper2(IHostClient client) : base(client)
		{
			_client = (IUpdateHostClient2)client;
		}

		public ClientType2 ClientType
		{
			get { return RemotingOperation(() => _client.ClientType); }
		}

		public VersionFile Version
		{
			get { return RemotingOperation(() => _client.Version); }
		}

		public void ServerMessage(EventArgs e)
		{
			RemotingOperation(() => _client.ServerMessage(e));
		}

		/// <summary>
		/// Like the other properties, every read is a fresh remote call with no caching.
		/// </summary>
		public string ClientId
		{
			get { return RemotingOperation(() => _client.ClientId); }
		}
	}
}
