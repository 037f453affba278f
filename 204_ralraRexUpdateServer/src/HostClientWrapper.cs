/*
 * Base wrapper around a remote host client. It identifies the client by its hash code and funnels
 * calls through RemotingOperation. A RemotingException or SocketException there invokes
 * DisconnectHandler and is rethrown as HostClientDisconnectedException. Create picks a wrapper
 * subclass by testing the client's interfaces in a fixed order.
 */
using System;
using System.Net.Sockets;
using System.Runtime.Remoting;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public class HostClientWrapper : MarshalByRefObject
	{
		private readonly IHostClient _client;
		private readonly int _id;
		/// <summary>
		/// Set only from outside this class; a failed call does not clear it.
		/// </summary>
		private bool _connected;
		public RemoteClientDelegate DisconnectHandler;
		/// <summary>
		/// A null lease means the wrapper stays alive until remoting disconnects it explicitly.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public bool Connected
		{
			get
			{
				return _connected;
			}
			set
			{
				_connected = value;
			}
		}

		public int Id
		{
			get { return _id; }
		}

		protected HostClientWrapper(IHostClient client)
		{
			_client = client;
			_id = GetClientHashCode(client);
		}

		public static int GetClientHashCode(IHostClient client)
		{
			return client.GetHashCode();
		}

		/// <summary>
		/// The first matching interface wins, so order matters for clients that implement several.
		/// The subclasses cast in their constructors: a licensed, download-manager or backup client
		/// must also implement IUpdateHostClient2, and a remote-control client must also implement
		/// ILicensedUpdateHostClient2, or an InvalidCastException results.
		/// </summary>
		public static HostClientWrapper Create(IHostClient client)
		{
			if (client is IUpdateHostClient)
				return new UpdateClientWrapper(client);
			if (client is IRemoteControlHostClient)
				return new RemoteControlHostClientWrapper(client);
			if (client is ILicensedUpdateHostClient2)
				return new LicensedUpdateHostClientWrapper2(client);
			if (client is IDownloadManagerUpdateHostClient2)
				return new DownloadManagerUpdateHostClientWrapper2(client);
			if (client is IBackupAgentUpdateHostClient2)
				return new BackupAgentUpdateHostClientWrapper2(client);
			if (client is IUpdateHostClient2)
				return new UpdateHostClientWrapper2(client);
			return new HostClientWrapper(client);
		}

		/// <summary>
		/// The handler is copied to a local before the null check so a concurrent reset cannot make
		/// the call hit null.
		/// </summary>
		private void OnDisconnect()
		{
			var disconnect = DisconnectHandler;
			if (disconnect != null)
				disconnect(this);
		}

		protected delegate void RemotingOperationDelegate();
		protected void RemotingOperation(RemotingOperationDelegate op)
		{
			try
			{
				op();
			}
			catch (RemotingException ex)
			{
				OnDisconnect();
				throw new HostClientDisconnectedException(ex);
			}
			catch (SocketException ex)
			{
				OnDisconnect();
				throw new HostClientDisconnectedException(ex);
			}
		}

		/// <summary>
		/// The result leaves through a captured local; on failure the exception propagates, so
		/// default(T) is never returned.
		/// </summary>
		protected T RemotingOperation<T>(Func<T> op)
		{
			T ret = default(T);
			RemotingOperation(() =>
			{
				ret = op();
			});
			return ret;
		}

		/// <summary>
		/// Passes null as the sender, not the sender received here.
		/// </summary>
		public void Disconnected(object sender, EventArgs e)
		{
			RemotingOperation(() => _client.Disconnected(null, e));
		}
	}
}
