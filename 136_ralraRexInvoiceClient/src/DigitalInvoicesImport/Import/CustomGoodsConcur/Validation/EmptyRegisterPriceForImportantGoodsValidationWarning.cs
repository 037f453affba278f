/*
 * Raises a warning when an invoice line linked to goods has no register price, but either the
 * matched goods or the invoice line itself is flagged as important.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur.Validation
{
    class EmptyRegisterPriceForImportantGoodsValidationWarning : BaseValidationWarning
    {
        public EmptyRegisterPriceForImportantGoodsValidationWarning(DigitalInvoiceItemGoodsLink link)
        {
            var registerPrice = link.InvoiceItemGoodsRegisterPrice;
            // The null-conditional operator makes a missing matched goods yield null, so only the
            // invoice line's flag then counts.
            var goodsImportant = link.ConcuredGoods?.IMPORTANT;
            var invoiceImportant = link.InvoiceItemGoodsImportant;

            // Comparing with true treats null flags as not important, so a warning needs at least
            // one flag that is explicitly true.
            if (registerPrice == null && (goodsImportant == true || invoiceImportant == true))
            {
                _message = SysMessage.GetMessage("DIGITAL_INVOICE_EMPTY_REGISTER_PRICE_FOR_IMPORTANT_GOODS_VALIDATION");
            }
        }
    }
}
