/*
 * A database-backed queue of reserve requests. It gets its messages from the message store's dead
 * requests. The lock manager and the configured recovery interval are handed to the base queue.
 */
using System.Collections.Generic;
using ralraRex.EShop.Core.Infrastructure;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging.Infrastructure;

namespace ralraRex.EShop.Core.Queues
{
    public class DeadRequestQueue : DatabaseQueue<ReserveRequestMessage>
    {
        private readonly MessageStore _messageStore;

        public DeadRequestQueue(LockManager lockManager, MessageStore messageStore, INodeConfiguration configuration)
            : base(lockManager, configuration.RecoveryInterval)
        {
            if (messageStore == null)
            {
                throw new System.ArgumentNullException("messageStore");
            }
            _messageStore = messageStore;
        }

        /// <summary>
        /// Overrides the base queue's message source, returning whatever the store reports as dead
        /// requests each time it is called.
        /// </summary>
        protected override IEnumerable<ReserveRequestMessage> GetMessages()
        {
            return _messageStore.GetDeadRequests();
        }
    }
}
