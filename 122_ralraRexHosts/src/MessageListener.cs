using System;
using System.Collections.Generic;
using System.Runtime.Remoting;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Collects the progress messages that a remote client (the backup agent) sends during a long
	/// call: each message is queued and NewMessage tells the owner to take them (GetMessages).
	/// </summary>
	public class MessageListener : MarshalByRefObject, IDisposable
	{
		private readonly Queue<CustomMessageArgs> _messages = new Queue<CustomMessageArgs>();

		public event CustomMessageHandler NewMessage;

		public void Enqueue(CustomMessageArgs message)
		{
			lock (_messages)
			{
				_messages.Enqueue(message);
			}
			CustomMessageHandler handler = NewMessage;
			if (handler != null)
				handler(message);
		}

		/// <summary>
		/// The messages queued since the last call, oldest first.
		/// </summary>
		public CustomMessageArgs[] GetMessages()
		{
			lock (_messages)
			{
				CustomMessageArgs[] result = _messages.ToArray();
				_messages.Clear();
				return result;
			}
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Stops serving remote calls; messages not taken are dropped.
		/// </summary>
		public void Dispose()
		{
			RemotingServices.Disconnect(this);
			lock (_messages)
			{
				_messages.Clear();
			}
		}
	}
}
