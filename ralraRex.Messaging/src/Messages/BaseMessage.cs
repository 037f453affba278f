/*
 * Abstract message between nodes. The constructor fixes every field, subclasses may replace only
 * Payload, and ToString gives a one-line trace of type, id and route.
 */
using System;
using ralraRex.Messaging.Interfaces.Messages;

namespace ralraRex.Messaging.Messages
{
	/// <summary>
	/// Base of the messages between nodes.
	/// </summary>
	public abstract class BaseMessage : IMessage
	{
		/// <summary>
		/// Values are stored as given with no checks; for example, an ExpiresUtc earlier than
		/// CreatedUtc is accepted.
		/// </summary>
		protected BaseMessage(Guid idMessage, Guid? respondedTo, string correlationId, string idSender, bool isBroadcast,
			string idDestination, object payload, DateTime createdUtc, DateTime expiresUtc)
		{
			IdMessage = idMessage;
			RespondedTo = respondedTo;
			CorrelationId = correlationId;
			IdSender = idSender;
			IsBroadcast = isBroadcast;
			IdDestination = idDestination;
			Payload = payload;
			CreatedUtc = createdUtc;
			ExpiresUtc = expiresUtc;
		}

		public Guid IdMessage { get; private set; }

		public Guid? RespondedTo { get; private set; }

		public string CorrelationId { get; private set; }

		public string IdSender { get; private set; }

		public bool IsBroadcast { get; private set; }

		public string IdDestination { get; private set; }

		public object Payload { get; protected set; }

		public DateTime CreatedUtc { get; private set; }

		public DateTime ExpiresUtc { get; private set; }

		public override string ToString()
		{
			// Broadcasts show * as the destination, so the string ends in (n1 -> *). A
			// non-broadcast with a null IdDestination renders as (n1 -> ).
			return string.Format("{0} {1} ({2} -> {3})", GetType().Name, IdMessage, IdSender, IsBroadcast ? "*" : IdDestination);
		}
	}
}
