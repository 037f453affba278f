using ralraRex.MetaData.Core;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Document type the goods selection is made for.
    /// </summary>
    public enum DocTypeSelectGoods
    {
        None,
        Invoice,
        Request,

        // Синонимы: приходная накладная и ее строка.
        DOCUMENT_INVOICE = Invoice,
        InvoiceItem = Invoice
    }
}
