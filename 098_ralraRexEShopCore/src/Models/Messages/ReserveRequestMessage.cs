/*
 * Reserve request envelope whose payload is a ReserveRequest. Both factories stamp a new message
 * id, use the order id as correlation id, leave respondedTo null and set expiry to creation time
 * plus timeout.
 */
using System;
using ralraRex.EShop.Core.Models.Reserve;
using ralraRex.Messaging.Rabbit.Interfaces.Messages;
using Newtonsoft.Json;

namespace ralraRex.EShop.Core.Models.Messages
{
    public class ReserveRequestMessage : ReserveMessageBase, IHasRoutingKey
    {
        [JsonConstructor]
        public ReserveRequestMessage(Guid idMessage, Guid? respondedTo, string correlationId, string idSender, bool isBroadcast, string idDestination, ReserveRequest payload, DateTime createdUtc, DateTime expiresUtc)
            : base(idMessage, respondedTo, correlationId, idSender, isBroadcast, idDestination, payload, createdUtc, expiresUtc)
        {
        }

        /// <summary>
        /// Marked JsonProperty so the payload serializes under the name Request.
        /// </summary>
        [JsonProperty]
        public ReserveRequest Request
        {
            get { return (ReserveRequest)Payload; }
            private set { Payload = value; }
        }

        /// <summary>
        /// Broadcast messages carry an empty destination, so their routing key is the empty string.
        /// </summary>
        [JsonIgnore]
        public string RoutingKey { get { return IdDestination; } }


        public static ReserveRequestMessage Broadcast(ReserveRequest request, string idSender, TimeSpan timeout)
        {
            var now = DateTime.UtcNow;
            // Passing true with an empty destination marks the message as a broadcast.
            var message = new ReserveRequestMessage(Guid.NewGuid(), null, request.IdOrder.ToString(), idSender, true, string.Empty, request, now, now + timeout);
            return message;
        }

        public static ReserveRequestMessage Direct(ReserveRequest request, string idSender, string idDestination, TimeSpan timeout)
        {
            var now = DateTime.UtcNow;
            var message = new ReserveRequestMessage(Guid.NewGuid(), null, request.IdOrder.ToString(), idSender,
                false, idDestination, request, now, now + timeout);

            return message;
        }
    }
}
