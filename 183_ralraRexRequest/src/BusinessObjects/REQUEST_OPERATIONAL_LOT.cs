/*
 * Plain data holder for a goods lot within an operational request, keyed by lot GUID, with three
 * quantity figures and the owning request's GUID.
 */
using System;

namespace ralraRex.Request.BusinessObjects
{
    public class REQUEST_OPERATIONAL_LOT
    {
        public string GOODS_NAME { get; set; }

        public long ID_GOODS { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        public decimal Q_PERF { get; set; }

        public decimal Q_REQ { get; set; }

        public decimal Q_TAKE { get; set; }

        public Guid ID_REQUEST_OPERATIONAL_GLOBAL { get; set; }
    }
}
