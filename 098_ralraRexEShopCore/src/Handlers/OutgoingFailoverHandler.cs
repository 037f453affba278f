/*
 * Pushes a message of type T onto its queue unless the message store reports it as sent.
 * HandleMessage returns false without pushing for a sent message, and true after a push. The store
 * is only read here, never updated.
 */
using System;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Messaging.Interfaces.Messages;

namespace ralraRex.EShop.Core.Handlers
    {
    public class OutgoingFailoverHandler<T> : ISubscriber<T> where T : class, IMessage
        {
        private readonly IMessageStore<IMessage> _messageStore;
        private readonly IQueue<T> _queue;

        public OutgoingFailoverHandler(IQueue<T> queue, IMessageStore<IMessage> messageStore)
            {
            if (queue == null)
                throw new ArgumentNullException("queue");

            if (messageStore == null)
                throw new ArgumentNullException("messageStore");

            _queue = queue;
            _messageStore = messageStore;
            }

        public object Id { get; set; }

        public bool HandleMessage(T message)
            {
            // A message already marked sent, as SaveMessageAndPush in OrderDispatcher does after a
            // successful push, is skipped so it is not pushed twice.
            if (_messageStore.IsSent(message))
                return false;

            _queue.Push(message);

            return true;
            }

        public int Priority { get; set; }

        public override string ToString()
            {
            return string.Format("{0} ({1}, Priority {2})", GetType().ExplainName(), Id, Priority);
            }
        }
    }
