/*
 * Matches goods links against one invoice item held in a static field, so FindLink can be passed
 * wherever a one-argument predicate is needed.
 */
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Common;
using ralraRex.Contracts;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;
using ralraRex.CommonEx;
using ralraRex.Kiz.Extensions;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    class DigitalInvoiceItem2GoodsLinkUtils
    {
        /// <summary>
        /// Shared by all callers; set it before using FindLink, because every link fails to match
        /// while it is null.
        /// </summary>
        public static IDigitalInvoiceItem InvoiceItem;

        public static bool FindLink(DigitalInvoiceItem2GoodsLink link)
        {
            return link != null && link.DigitalInvoiceItem != null && InvoiceItem != null && link.DigitalInvoiceItem == InvoiceItem;
        }
    }
}
