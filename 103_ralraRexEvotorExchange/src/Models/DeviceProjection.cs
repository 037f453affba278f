/*
 * Device record with its own Guid and external id, IMEI, name, its store's external id, an
 * optional cash register id and an optional deletion time.
 */
using System;

namespace ralraRex.Evotor.Exchange.Models
{
    public class DeviceProjection
    {
        public Guid Id { get; set; }

        public string ExternalId { get; set; }

        public string Imei { get; set; }
        
        public string Name { get; set; }

        public string StoreExternalId { get; set; }

        public Int64? F3TailCashRegisterId { get; set; }

        public DateTime? Deleted { get; set; }
    }
}
