namespace ralraRex.Messaging.Interfaces.Infrastructure
{
	/// <summary>
	/// A queue messages are put into and taken from.
	/// </summary>
	public interface IQueue<T>
	{
		void Push(T message);

		/// <summary>
		/// The next message, or null when the queue is empty.
		/// </summary>
		T Pop();
	}
}
