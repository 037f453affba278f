/*
 * Defines a validation contract for a DigitalInvoiceFile that returns a nullable verdict plus an
 * error text. Also declares delegate shapes for matching goods to invoice links and for resolving
 * a supplier id from a code.
 */
using System;
using System.Collections.Generic;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public interface IDigitalInvoiceCheck
    {
        System.Nullable<bool> IsValid(DigitalInvoiceFile file, out string error);
    }

    public delegate List<ConcurGoods> GetGoodsDelegate(List<DigitalInvoiceItemGoodsLink> items, long id_supplier, DateTime invoiceDate);
    public delegate long GetSupplierDelegate(string code);
}
