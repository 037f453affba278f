/*
 * Feeds a database-backed queue from the supplied getMessages delegate, polled at the node's
 * recovery interval. Messages the store already reports as sent are skipped, each one is marked
 * sent once handling succeeds, and pushing new messages is not supported.
 */
using System;
using System.Collections.Generic;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging;
using ralraRex.Messaging.Infrastructure;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Messaging.Interfaces.Messages;

namespace ralraRex.EShop.Core.Queues
{
	public class NotSentMessageQueue<T>
		: DatabaseQueue<T>
		where T : class, IMessage
	{
		private readonly INodeConfiguration _configuration;
		private readonly IMessageStore<IMessage> _messageStore;

		public NotSentMessageQueue(LockManager lockManager, INodeConfiguration configuration,
			IMessageStore<IMessage> messageStore, Func<IEnumerable<T>> getMessages)
			: base(lockManager, configuration.RecoveryInterval, getMessages)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}
			if (messageStore == null)
			{
				throw new ArgumentNullException("messageStore");
			}
			if (getMessages == null)
			{
				throw new ArgumentNullException("getMessages");
			}
			_configuration = configuration;
			_messageStore = messageStore;
		}
		
		protected override void SaveMessage(T message)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// A message is accepted for handling only while the store says it has not been sent.
		/// </summary>
		protected override void MessageHandling(T message, out bool accept)
		{
			accept = !_messageStore.IsSent(message);
		}

		/// <summary>
		/// Only successful handling marks the message as sent, so a failed message is accepted
		/// again if getMessages returns it later.
		/// </summary>
		protected override void MessageHandled(T message, bool isHandled)
		{
			if (isHandled)
			{
				_messageStore.MarkAsSent(message);
			}
		}
	}
}
