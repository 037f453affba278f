/*
 * Warning when the sale price is strictly below the supplier price with VAT; an equal price, e.g.
 * 100 and 100, passes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
namespace ralraRex.InvoiceOut.Bill.New.Client.Validation
{
    class RetailPriceBelowSupplierPriceValidationWarning : BaseValidationWarning
    {
        public RetailPriceBelowSupplierPriceValidationWarning(BILL_ITEM item)
        {
            if (item.PRICE_SAL < item.SUPPLIER_PRICE_VAT)
                _message = "Цена продажи меньше цены покупки";
        }
    }
}
