/*
 * Data holder that links a document line to an operational request and one of its lines by their
 * GUIDs. It also carries a table-data key, the quantity involved, and optional references to the
 * related lot and request objects.
 */
using System;

using System;

using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Request.BusinessObjects
{
    public class REQUEST_OPERATIONAL_2_DOCUMENT_ITEM
    {
        public Guid ID_REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_GLOBAL { get; set; }

        public long ID_TABLE_DATA { get; set; }

        public Guid ID_DOCUMENT_GLOBAL { get; set; }

        public Guid ID_DOCUMENT_ITEM_GLOBAL { get; set; }

        public Guid ID_REQUEST_OPERATIONAL_GLOBAL { get; set; }

        public Guid ID_REQUEST_OPERATIONAL_ITEM_GLOBAL { get; set; }

        public decimal QUANTITY { get; set; }

        public REQUEST_OPERATIONAL_LOT REQUEST_OPERATIONAL_LOT { get; set; }

        public REQUEST_OPERATIONAL REQUEST_OPERATIONAL { get; set; }
    }
}
