/*
 * Registers the wrappers of connected host clients, keyed by the client's hash code. It has an
 * unlimited remoting lifetime and hands each added wrapper the shared disconnect callback.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	public class HostClientCollection : MarshalByRefObject, IHostClientCollection
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}

		private readonly RemoteClientDelegate _disconnect;
		private readonly Dictionary<int, HostClientWrapper> _collection = new Dictionary<int, HostClientWrapper>();

		public HostClientCollection(RemoteClientDelegate disconnect)
		{
			_disconnect = disconnect;
		}

		/// <summary>
		/// A wrapper with an already known Id is ignored, and its DisconnectHandler is left
		/// unchanged.
		/// </summary>
		internal void Add(HostClientWrapper wrapper)
		{
			int id = wrapper.Id;
			if (_collection.ContainsKey(id))
				return;
			_collection.Add(id, wrapper);
			wrapper.DisconnectHandler = _disconnect;
		}

		/// <summary>
		/// Returns false for an unknown Id. Otherwise the entry is removed and the wrapper is
		/// detached from remoting.
		/// </summary>
		internal bool Remove(HostClientWrapper wrapper)
		{
			int id = wrapper.Id;
			if (!_collection.ContainsKey(id))
				return false;
			_collection.Remove(id);
			RemotingServices.Disconnect(wrapper);
			return true;
		}

		/// <summary>
		/// Computes the same Id the wrapper computed, so a raw client can be looked up without its
		/// wrapper.
		/// </summary>
		public bool Contains(IHostClient client)
		{
			int id = HostClientWrapper.GetClientHashCode(client);
			return _collection.ContainsKey(id);
		}

		/// <summary>
		/// Returns a copy, so callers can iterate while the collection changes.
		/// </summary>
		public HostClientWrapper[] ToArray()
		{
			HostClientWrapper[] ret = new HostClientWrapper[_collection.Count];
			_collection.Values.CopyTo(ret, 0);
			return ret;
		}

		/// <summary>
		/// Returns the first connected download-manager wrapper in dictionary order, which is not
		/// defined, or null if none is connected.
		/// </summary>
		public DownloadManagerUpdateHostClientWrapper2 DownloadManager
		{
			get
			{
				foreach (var client in _collection.Values)
				{
					if (!client.Connected)
						continue;
					var downloadManager = client as DownloadManagerUpdateHostClientWrapper2;
					if (downloadManager != null)
						return downloadManager;
				}
				return null;
			}
		}
	}
}
