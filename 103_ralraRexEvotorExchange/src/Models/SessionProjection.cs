/*
 * Cash session record with its own Guid, external id and an optional cash session Guid link.
 */
using System;

namespace ralraRex.Evotor.Exchange.Models
{
    public class SessionProjection
    {
        public Guid Id { get; set; }

        public string ExternalId { get; set; }

        public Guid? F3TailCashSessionId { get; set; }
    }
}
