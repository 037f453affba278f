/*
 * Forwards every incoming remains message, unchanged, to an outgoing queue and reports it as
 * handled.
 */
using System;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.Messaging.Interfaces.Handlers;
using ralraRex.Messaging.Interfaces.Infrastructure;


namespace ralraRex.EShop.Core.Handlers
{
    public class SlaveRemainsHandler : ISubscriber<RemainsMessage>
    {
        private readonly IQueue<RemainsMessage> _outgoingQueue;

        public SlaveRemainsHandler(IQueue<RemainsMessage> outgoingQueue)
        {
            if (outgoingQueue == null)
            {
                throw new ArgumentNullException("outgoingQueue");
            }

            _outgoingQueue = outgoingQueue;
        }

        public object Id { get; set; }

        /// <summary>
        /// Priority appears only in ToString within this class.
        /// </summary>
        public int Priority { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1}, Priority {2})", GetType().Name, Id, Priority);
        }

        /// <summary>
        /// A null message throws. Any other message is pushed to _outgoingQueue, and true is
        /// returned without looking at its content.
        /// </summary>
        public bool HandleMessage(RemainsMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            _outgoingQueue.Push(message);
            return true;
        }
    }
}
