/*
 * Document record with its own Guid, external id, type, its session's external id and an optional
 * cheque Guid.
 */
using System;

namespace ralraRex.Evotor.Exchange.Models
{
    public class DocumentProjection
    {
        public Guid Id { get; set; }

        public string ExternalId { get; set; }

        public string Type { get; set; }

        public string SessionExternalId { get; set; }

        public Guid? F3TailChequeId { get; set; }
    }
}
