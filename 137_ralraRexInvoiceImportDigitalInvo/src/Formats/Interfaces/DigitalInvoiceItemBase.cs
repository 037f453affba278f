/*
 * Base for invoice item classes that gives them two lookups. One finds the base scaling ratio for
 * a goods id through the scaling-ratio business logic. The other finds the tax type through
 * VatFinder, from either a pair of prices or a rate.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces
{
    public abstract class DigitalInvoiceItemBase
    {
        protected long GetScalingRatioId(long idGoods)
        {
            // Fetches the business-logic object from the shared provider and casts it. The cast
            // throws if the provider returns a different type.
            SCALING_RATIO_BL scalBL = (SCALING_RATIO_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(SCALING_RATIO_BL));

            return scalBL.FindBaseScalingRatio(idGoods);
        }

        /// <summary>
        /// Определяет ставку по НДС по записи "Накладная".
        /// </summary>
        /// <param name="price">Цена поставщика с НДС</param>
        /// <param name="priceWithoutVat">Цена поставщика без НДС</param>
        protected TAX_TYPE GetTaxTypeId(decimal price, decimal priceWithoutVat)
        {
            return VatFinder.GetTaxTypeId(price, priceWithoutVat);
        }

        protected TAX_TYPE GetTaxTypeId(decimal vatRate)
        {
            return VatFinder.GetTaxTypeId(vatRate);
        }
    }
}
