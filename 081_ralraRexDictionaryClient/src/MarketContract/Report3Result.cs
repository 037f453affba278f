/*
 * Holds one result row: a contractor and a goods item, each given by id and name, plus a quantity.
 */
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.MarketContract
{
    public class Report3Result
    {
        public long ID_CONTRACTOR { get; set; }
        public string CONTRACTOR_NAME { get; set; }

        public long ID_GOODS { get; set; }
        public string GOODS_NAME { get; set; }

        public decimal QUANTITY { get; set; }
    }
}
