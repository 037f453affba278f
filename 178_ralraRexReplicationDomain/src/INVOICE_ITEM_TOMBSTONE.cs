/*
 * Carries only an invoice item's global identifier, with no other data.
 */
using System;

namespace ralraRex.Replication.Domain
{

    public class INVOICE_ITEM_TOMBSTONE : IBaseRepl2Entity
    {
        public Guid ID_INVOICE_ITEM_GLOBAL { get; set; }
    }
}
