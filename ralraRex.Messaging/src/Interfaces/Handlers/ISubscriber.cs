namespace ralraRex.Messaging.Interfaces.Handlers
{
	/// <summary>
	/// Receives the messages of a queue it subscribed to. Subscribers are offered a message in the
	/// order they subscribed (lower Priority first) until one handles it.
	/// </summary>
	public interface ISubscriber<in T> : IBaseHandler
	{
		int Priority { get; }

		/// <summary>
		/// True when the message is handled; false leaves it to the next subscriber (and, when no
		/// subscriber handles it, to a later delivery).
		/// </summary>
		bool HandleMessage(T message);
	}
}
