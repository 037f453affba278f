using System;

namespace ralraRex.Messaging.Interfaces.Messages
{
	/// <summary>
	/// A message between nodes: its id, the message it answers, the exchange it belongs to
	/// (correlation id), sender and destination (or broadcast), payload, and its lifetime in UTC.
	/// </summary>
	public interface IMessage
	{
		Guid IdMessage { get; }

		Guid? RespondedTo { get; }

		string CorrelationId { get; }

		string IdSender { get; }

		bool IsBroadcast { get; }

		string IdDestination { get; }

		object Payload { get; }

		DateTime CreatedUtc { get; }

		DateTime ExpiresUtc { get; }
	}
}
