/*
 * Queue built on DatabaseQueue that consults a message store around handling. A message is
 * accepted only if the store has not marked it processed, and its error count is remembered at
 * acceptance. After successful handling, it is marked processed only if that count has not
 * changed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging.Infrastructure;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Messaging.Interfaces.Messages;

namespace ralraRex.EShop.Core.Queues
{
    public class UnprocessedMessageQueue<T> : DatabaseQueue<T>
        where T : class, IMessage
    {
        private readonly IMessageStore<IMessage> _messageStore;
        /// <summary>
        /// Error count per message id, captured when the message is accepted.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, int> _errors = new ConcurrentDictionary<Guid, int>();

        public UnprocessedMessageQueue(LockManager lockManager, INodeConfiguration configuration, IMessageStore<IMessage> messageStore, Func<IEnumerable<T>> getMessages)
            : base(lockManager, configuration.RecoveryInterval, getMessages)
        {
            if (messageStore == null)
                throw new ArgumentNullException("messageStore");
            if (getMessages == null)
                throw new ArgumentNullException("getMessages");

            _messageStore = messageStore;
        }

        protected override void SaveMessage(T message)
        {
            _messageStore.Save(message);
        }

        protected override void MessageHandling(T message, out bool accept)
        {
            accept = !_messageStore.IsProcessed(message);

            if (accept)
                _errors.TryAdd(message.IdMessage, _messageStore.GetErrorsCount(message));
        }

        protected override void MessageHandled(T message, bool isHandled)
        {
            if (isHandled)
            {
                int lastErrors;
                if (!_errors.TryRemove(message.IdMessage, out lastErrors))
                    lastErrors = 0;

                // Example: 2 errors were recorded on acceptance and the store now reports 3, so
                // the message stays unprocessed. A missing entry counts as 0.
                if (lastErrors == _messageStore.GetErrorsCount(message))
                    _messageStore.MarkAsProcessed(message);
            }
        }
    }
}
