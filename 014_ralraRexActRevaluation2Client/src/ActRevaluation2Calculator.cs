using System;
using System.Collections.Generic;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.Client
{
    /// <summary>
    /// Калькулятор ценообразования акта переоценки: модель ценообразования акта, данные строки
    /// берутся из текущей строки акта (PricingItem - ACT_REVALUATION2_ITEM).
    /// </summary>
    public class ActRevaluation2Calculator : CachedPricingCalculator
    {
        public ActRevaluation2Calculator(long modelId, ILinkedPricingModels linkedPricingModels)
            : base((long?)modelId, linkedPricingModels, true)
        {
        }

        /// <summary>
        /// Округляет розничную цену с НДС по шкале округления модели.
        /// </summary>
        public decimal RoundPrice(decimal price)
        {
            PricingEntry memberByName = entries.Find("ЦРсНДС");
            entries.validateProc(price, memberByName);
            return RoundRetailPrice();
        }

        /// <summary>
        /// Поле строки акта - имя показателя расчёта.
        /// </summary>
        public Dictionary<string, string> Map { get { return map; } }

        private ACT_REVALUATION2_ITEM Item
        {
            get { return (ACT_REVALUATION2_ITEM)PricingItem; }
        }

        protected override long IdGoods
        {
            get { return Item.ID_GOODS; }
        }

        protected override bool Important
        {
            get { return Item.IMPORTANT; }
        }

        protected override long IdStore
        {
            get { return Item.ID_STORE; }
        }

        protected override long IdSupplier
        {
            get { return Item.ID_SUPPLIER; }
        }

        protected override Guid IdGosContractGoods
        {
            get { return Item.ID_GOS_CONTRACT_GOODS; }
        }
    }
}
