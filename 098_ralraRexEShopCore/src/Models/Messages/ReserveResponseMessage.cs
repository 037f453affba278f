/*
 * Reserve response envelope, built as a direct reply to a request message.
 */
using System;
using ralraRex.EShop.Core.Models.Reserve;
using Newtonsoft.Json;

namespace ralraRex.EShop.Core.Models.Messages
{
    public class ReserveResponseMessage : ReserveMessageBase
    {
        [JsonConstructor]
        public ReserveResponseMessage(Guid idMessage, Guid? respondedTo, string correlationId, string idSender, bool isBroadcast, string idDestination, ReserveResponse payload, DateTime createdUtc, DateTime expiresUtc)
            : base(idMessage, respondedTo, correlationId, idSender, isBroadcast, idDestination, payload, createdUtc, expiresUtc)
        {
        }

        [JsonProperty]
        public ReserveResponse Response
        {
            // Casts the base Payload, so a payload of another type throws InvalidCastException.
            get { return (ReserveResponse)Payload; }
            private set { Payload = value; }
        }


        public static ReserveResponseMessage Direct(ReserveRequestMessage requestMessage, ReserveResponse response, string idSender, DateTime expiresUtc)
        {
            if (requestMessage == null)
                throw new ArgumentNullException("requestMessage");
            if (idSender == null)
                throw new ArgumentNullException("idSender");

            var now = DateTime.UtcNow;
            // Links the reply to its request: respondedTo is the request's IdMessage, the
            // correlation id is copied, and the destination is the request's sender. Unlike the
            // request factories, expiry is an absolute time supplied by the caller.
            var message = new ReserveResponseMessage(Guid.NewGuid(), requestMessage.IdMessage, requestMessage.CorrelationId, idSender, false, requestMessage.IdSender, response, now, expiresUtc);
            return message;
        }
    }
}
