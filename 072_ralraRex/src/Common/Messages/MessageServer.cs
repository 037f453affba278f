using System.Collections;

namespace ralraRex.Common.Messages
{
	/// <summary>
	/// The server's one list of the clients that receive its messages; the remoting endpoint
	/// (MessageServerListener) adds and removes them.
	/// </summary>
	public class MessageServer
	{
		private static readonly MessageServer instance = new MessageServer();

		private readonly ArrayList clients = ArrayList.Synchronized(new ArrayList());

		public static MessageServer Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// A client already in the list is not added twice.
		/// </summary>
		public void AddClient(IRemoteNotified client)
		{
			lock (clients.SyncRoot)
			{
				if (!clients.Contains(client))
					clients.Add(client);
			}
		}

		public void RemoveClient(IRemoteNotified client)
		{
			clients.Remove(client);
		}
	}
}
