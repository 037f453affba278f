namespace ralraRex.Messaging.Interfaces.Handlers
{
	/// <summary>
	/// Handles an incoming message and gives the message to send in reply (or null for none).
	/// </summary>
	public interface IRequestHandler<in TIncoming, TOutgoing> : IBaseHandler
	{
		bool HandleMessage(TIncoming incomingMessage, out TOutgoing outgoingMessage);
	}
}
