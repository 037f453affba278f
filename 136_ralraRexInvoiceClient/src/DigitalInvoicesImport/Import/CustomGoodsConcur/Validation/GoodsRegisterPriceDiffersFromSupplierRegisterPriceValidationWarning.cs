/*
 * Raises a warning when a register price from the supplier is valid in the cache for that date and
 * goods, but the goods' own register price differs from it.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.SupplierDataCheck;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur.Validation
{
    class GoodsRegisterPriceDiffersFromSupplierRegisterPriceValidationWarning : BaseValidationWarning
    {
        public GoodsRegisterPriceDiffersFromSupplierRegisterPriceValidationWarning(RegisterPriceCache cache, DateTime invoiceDate, long idGoods, decimal invoiceItemRegisterPrice, decimal goodsRegisterPrice)
        {
            // A non-positive price short-circuits before the cache is queried. Example: invoice
            // price 120 found in the cache with goods price 110 warns, while goods price 120 does
            // not.
            if (invoiceItemRegisterPrice > 0M && cache.ExistsPrice(invoiceDate, idGoods, invoiceItemRegisterPrice) && goodsRegisterPrice != invoiceItemRegisterPrice)            {                _message = SysMessage.GetMessage("DIGITAL_INVOICE_GOODS_REGISTER_PRICE_DIFFERS_FROM_SUPPLIER_REGISTER_PRICE_VALIDATION");
            }
        }
    }
}
