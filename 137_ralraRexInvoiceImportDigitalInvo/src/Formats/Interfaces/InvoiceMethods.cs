/*
 * Declares the two contracts an invoice format implements: one builds the whole INVOICE, the other
 * fills an INVOICE_ITEM and its GOODS and supplies the SERIES and REG_CERT for the item.
 */
using System;

using ralraRex.Invoice.BusinessObjects;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Series.New.BusinessObject;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces
{
    public interface IInvoiceMethods
    {
        INVOICE GetInvoice();
    }

    public interface IInvoiceItemMethods
    {
        /// <summary>
        /// The series id and certificate Guid arrive as arguments, so the implementation does not
        /// look them up itself.
        /// </summary>
        void FillInvoiceItem(INVOICE_ITEM invoiceItem, long idSeries, Guid idRegCertGlobal);

        void FillGoods(GOODS goods);

        SERIES GetSeries(long idGoods);

        REG_CERT GetRegCert();
    }

}
