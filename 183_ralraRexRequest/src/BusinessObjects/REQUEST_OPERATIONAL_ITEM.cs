/*
 * Plain data holder for one line of an operational request: goods identity, name, code, producer,
 * price and three separate quantity figures.
 */
namespace ralraRex.Request.BusinessObjects
{
    public class REQUEST_OPERATIONAL_ITEM
    {
        public long ID_GOODS { get; set; }

        public string GOODS_NAME { get; set; }

        public decimal PRICE { get; set; }

        public decimal Q_REQ { get; set; }

        public decimal Q_PERF { get; set; }

        public decimal Q_RES { get; set; }

        public string GOODS_CODE { get; set; }

        public string PRODUCER_NAME { get; set; }
    }
}
