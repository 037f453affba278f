/*
 * Derives a VAT rate from a pair of prices and looks up the matching TAX_TYPE through the TAX_TYPE
 * business layer.
 */
using System;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
    public class VatFinder
    {

        public static TAX_TYPE GetTaxTypeId(decimal price, decimal priceWithoutVat)
        {
            // A zero net price would divide by zero, so the method throws before computing.
            if (priceWithoutVat == 0)
                throw new Exception("Не найдена цена постащика без НДС. Нельзя найти ставку НДС");
            //Получение ставки НДС
            var rate = decimal.Round(price / priceWithoutVat, 2);
            // Получаем "хвост" НДС
            rate = (rate - Math.Truncate(rate)) * 100;
            // Example: 118 and 100 give a ratio of 1.18; its fractional part 0.18 times 100 is 18,
            // which is then looked up.
            return GetTaxTypeId(rate);
        }

        public static TAX_TYPE GetTaxTypeId(decimal vatRate)
        {
            var ttbl = (TAX_TYPE_BL)BLProvider.Instance.GetBL(typeof(TAX_TYPE_BL));
            var tt = ttbl.FindTaxTypeWithRate(vatRate, 1m);
            // Returns the found tax type; when no match exists, the line below throws.
            if (tt != null)
                return tt;
            throw new Exception("В системе не зарегистрирована ставка НДС соответствующая указанным ценам поставщика.");
        }
    }
}
