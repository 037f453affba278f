/*
 * One bid line mapped from its table row. Status reads and writes the integer STATUS as
 * BidItemStatus. Clone's member-wise copy is independent of the source, since every field is a
 * Guid, number or nullable number.
 */
using System;

namespace ralraRex.WholesaleBid.Data.Models
{
    public class WHOLESALE_BID_ITEM : ICloneable
    {
        public Guid ID_WHOLESALE_BID_ITEM { get; set; }
        public Guid ID_WHOLESALE_BID { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        public int QUANTITY { get; set; }
        public decimal? PRICE { get; set; }
        public int STATUS { get; set; }
        public int? RESERVED { get; set; }

        public BidItemStatus Status
        {
            get { return (BidItemStatus) STATUS; }
            set { STATUS = (int) value; }
        }

        public WHOLESALE_BID_ITEM Clone()
        {
            return (WHOLESALE_BID_ITEM)this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
