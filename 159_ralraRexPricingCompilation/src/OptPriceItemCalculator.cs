using System;

namespace ralraRex.Pricing.Compilation
{
    /// <summary>
    /// Калькулятор цен партии при расчете оптовой цены; данные о товаре, складе и поставщике
    /// берутся из текущей OptPriceItem.
    /// </summary>
    public class OptPriceItemCalculator : CachedPricingCalculator
    {
        public OptPriceItemCalculator(long modelId, ILinkedPricingModels linkedPricingModels)
            : base(modelId, linkedPricingModels)
        {
        }

        private OptPriceItem Item
        {
            get { return (OptPriceItem)PricingItem; }
        }

        /// <summary>
        /// Округляет розничную цену с НДС price по шкале округления модели.
        /// </summary>
        public decimal RoundRetailPrice(decimal price)
        {
            entries.Find("ЦРсНДС").Value = price;
            return RoundRetailPrice();
        }

        protected override long IdGoods
        {
            get { return Item.IdGoods; }
        }

        protected override bool Important
        {
            get { return Item.Important; }
        }

        protected override long IdStore
        {
            get { return Item.IdStore; }
        }

        protected override long IdSupplier
        {
            get { return Item.IdSupplier; }
        }

        protected override Guid IdGosContractGoods
        {
            get { return Item.IdGosContractGoods; }
        }
    }
}
