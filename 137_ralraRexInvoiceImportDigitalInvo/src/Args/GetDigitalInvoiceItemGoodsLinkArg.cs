/*
 * Event data pairing one invoice item's goods link with a list of ConcurGoods candidates. Both are
 * passed in at construction and stay settable, so a handler can replace either one.
 */
using System;
using System.Collections.Generic;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Args
{
    public class GetDigitalInvoiceItemGoodsLinkArg : EventArgs
    {
        public GetDigitalInvoiceItemGoodsLinkArg(DigitalInvoiceItemGoodsLink aLink, List<ConcurGoods> aItems)
        {
            Link = aLink;
            // The list reference is stored as given, so a handler's changes to it are seen by the
            // raiser.
            Items = aItems;
        }

        /// <summary>
        /// Связь позиции накладной с товаром
        /// </summary>
        public DigitalInvoiceItemGoodsLink Link { get; set; }

        /// <summary>
        /// Товары поставщика ТД "Конкур", 
        /// </summary>
        public List<ConcurGoods> Items { get; set; }
    }
}
