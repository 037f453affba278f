/*
 * Holds one result row that pairs a goods id with a price.
 */
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.MarketContract
{
    public class Report3ResultPrice
    {
        public long ID_GOODS { get; set; }
        public decimal PRICE { get; set; }
    }
}
