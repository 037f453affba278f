using ralraRex.Pricing.BusinessObjects;
using System;

namespace ralraRex.Pricing.Compilation
{
    /// <summary>
    /// Класс определеяет расширения для элементов ценообразования
    /// </summary>
    public static class PricingExtensions
    {
        /// <summary>
        /// Присваивает значения объекта-источника к объекту-приемнику.
        /// </summary>
        /// <param name="source">
        /// Экземпляр класса <see cref="IPricingItem"/>, являющегося источником
        /// значений.
        /// </param>
        /// <param name="dest">
        /// Экземпляр класса <see cref="IPricingItem"/>, являющегося приемником
        /// значений.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Исключение, генерируемое в случае, если <paramref name="dest"/> равен
        /// <see langword="null"/>.
        /// </exception>
        public static void AssignTo(this IPricingItem source, IPricingItem dest)
        {
            // Only dest is checked. A null source fails on the first property read with a
            // NullReferenceException.
            if (dest == null)
                throw new ArgumentNullException("dest");

            // The copy has no side effects on other fields of the target. Quantity and the
            // producer and register prices come first.
            dest.QUANTITY = source.QUANTITY;
            dest.REGISTER_PRICE = source.REGISTER_PRICE;
            dest.PRODUCER_PRICE = source.PRODUCER_PRICE;
            dest.VAT = source.VAT;
            dest.SUPPLIER_ADPRICE = source.SUPPLIER_ADPRICE;

            // These are the supplier price, VAT and sum fields. They are copied as stored and not
            // recalculated, so dest must already be consistent with the values copied into it.
            dest.SUPPLIER_PRICE = source.SUPPLIER_PRICE;
            dest.SUPPLIER_VAT = source.SUPPLIER_VAT;
            dest.SUPPLIER_VAT_PER_UNIT = source.SUPPLIER_VAT_PER_UNIT;
            dest.SUPPLIER_PRICE_VAT = source.SUPPLIER_PRICE_VAT;
            dest.SUPPLIER_SUM = source.SUPPLIER_SUM;
            dest.SUPPLIER_VAT_SUM = source.SUPPLIER_VAT_SUM;
            dest.SUPPLIER_SUM_VAT = source.SUPPLIER_SUM_VAT;

            // These are the retail markup, price, VAT and sum fields, also copied as stored
            // without recalculation.
            dest.RETAIL_ADPRICE_PER_UNIT = source.RETAIL_ADPRICE_PER_UNIT;
            dest.RETAIL_ADPRICE = source.RETAIL_ADPRICE;
            dest.RETAIL_PRICE = source.RETAIL_PRICE;
            dest.RETAIL_VAT = source.RETAIL_VAT;
            dest.RETAIL_PRICE_VAT = source.RETAIL_PRICE_VAT;
            dest.RETAIL_SUM = source.RETAIL_SUM;
            dest.RETAIL_VAT_SUM = source.RETAIL_VAT_SUM;
            dest.RETAIL_SUM_VAT = source.RETAIL_SUM_VAT;

            dest.FACT_ADPRICE = source.FACT_ADPRICE;
            // The reason for a retail price change travels with the prices, so the copied item
            // keeps the justification for its retail price.
            dest.RetailPriceChangeReason = source.RetailPriceChangeReason;
        }
    }
}
