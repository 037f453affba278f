/*
 * One status value of an order, with the time it was inserted.
 */
using System;

namespace ralraRex.EShop.Data.Models
{
    public class ESHOP_ORDER_STATUS_HISTORY
    {
        public Guid ID_ESHOP_ORDER { get; set; }
        public int STATUS { get; set; }
        public DateTime INSERTED { get; set; }
    }
}
