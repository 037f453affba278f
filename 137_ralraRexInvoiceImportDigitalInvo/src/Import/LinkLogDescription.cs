/*
 * Pairs a goods link with the id, name and code of a goods record, all held as public mutable
 * fields.
 */
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
    public class LinkLogDescription
    {
        public DigitalInvoiceItemGoodsLink DigitalInvoiceItemGoodsLink;
        public long IdGoods;
        public string GoodsName;
        public string GoodsCode;

        /// <summary>
        /// The one-argument form leaves the goods unset: IdGoods is 0, and the name and code are
        /// empty strings rather than null.
        /// </summary>
        public LinkLogDescription(DigitalInvoiceItemGoodsLink digitalInvoiceItemGoodsLink)
        {
            DigitalInvoiceItemGoodsLink = digitalInvoiceItemGoodsLink;
            IdGoods = 0;
            GoodsName = string.Empty;
            GoodsCode = string.Empty;
        }

        public LinkLogDescription(DigitalInvoiceItemGoodsLink digitalInvoiceItemGoodsLink, long idGoods, string goodsName, string goodsCode)
        {
            DigitalInvoiceItemGoodsLink = digitalInvoiceItemGoodsLink;
            IdGoods = idGoods;
            GoodsName = goodsName;
            GoodsCode = goodsCode;
        }
    }
}
