/*
 * Store record mapped from EVOTOR_STORE by StoreDataManager; a non-null Deleted marks a
 * soft-deleted store, which GetAll hides.
 */
using System;

namespace ralraRex.Evotor.Exchange.Models
{
    public class StoreProjection
    {
        public Guid Id { get; set; }

        public string ExternalId { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public long? F3TailStoreId { get; set; }

        public DateTime? LastImportDocumentDate { get; set; }

        public long? LastExportTimestamp { get; set; }

        public DateTime? Deleted { get; set; }
    }
}
