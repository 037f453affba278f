/*
 * Declares a listener that keeps remote clients, and a client callback marked OneWay so remoting
 * does not wait for it.
 */
using System.Runtime.Remoting.Messaging;

namespace ralraRex.Common.Messages
{
	public delegate void MessageReceivedEventHandler(object sender, MessageReceivedEventArgs e);

	public interface IMessageServerListener
	{
		void AddClient(IRemoteNotified client);
		void RemoveClient(IRemoteNotified client);
	}

	public interface IRemoteNotified
	{
		[OneWay]
		void SendMessage(object sender, MessageReceivedEventArgs e);
	}
}
