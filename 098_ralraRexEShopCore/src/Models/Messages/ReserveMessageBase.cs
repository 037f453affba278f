/*
 * Base type for reserve messages. For locking purposes it identifies each message by its
 * correlation id, so messages sharing a correlation id share a lock key.
 */
using System;
using ralraRex.Messaging.Interfaces.Messages;
using ralraRex.Messaging.Messages;
using Newtonsoft.Json;

namespace ralraRex.EShop.Core.Models.Messages
{
    public abstract class ReserveMessageBase : BaseMessage, ILockableMessage
    {
        protected ReserveMessageBase(Guid idMessage, Guid? respondedTo, string correlationId, string idSender, bool isBroadcast, string idDestination, object payload, DateTime createdUtc, DateTime expiresUtc) : base(idMessage, respondedTo, correlationId, idSender, isBroadcast, idDestination, payload, createdUtc, expiresUtc)
        {
        }

        /// <summary>
        /// JsonIgnore keeps this lock key out of the serialized message.
        /// </summary>
        [JsonIgnore]
        object ILockableMessage.IdMessage
        {
            get { return CorrelationId; }
        }
    }
}
