using System;

namespace ralraRex.Messaging.Interfaces.Infrastructure
{
	/// <summary>
	/// Keeps the messages of a node with their state: saved, sent, processed, and how often their
	/// handling failed.
	/// </summary>
	public interface IMessageStore<in T> : IDisposable
	{
		bool Exists(T message);

		bool IsProcessed(T message);

		bool IsSent(T message);

		void Save(T message);

		void MarkAsProcessed(T message);

		void MarkAsSent(T message);

		void MarkAsError(T message);

		bool IsMaxErrorsExceeded(T message);

		int GetErrorsCount(T message);
	}
}
