using System;
using ralraRex.CommonEx;
using ralraRex.Pricing.Compilation;
using ralraRex.SyteTor.BusinessObject;

namespace ralraRex.SyteTor.Client
{
    /// <summary>
    /// Калькулятор для прайс-листов
    /// </summary>
    public class SyteTorCalculator : CachedPricingCalculator
    {
        /// <summary>
        /// Создание экземпляра
        /// </summary>
        /// <param name="modelId">ИД модели расчета</param>
        /// <param name="linkedPricingModels">Интерфейс для резолвинга моделей расчета(зависимостей)</param>
        public SyteTorCalculator(long modelId, ILinkedPricingModels linkedPricingModels):base(modelId,linkedPricingModels)
        {
        }

        protected override IAssortmentPlanPosition GetApPos(long idGoods, long idContractor)
        {
            // The pricing item itself serves as the assortment plan position; idGoods and
            // idContractor are ignored.
            return (IAssortmentPlanPosition)PricingItem;
        }

        protected override long IdGoods
        {
            // Each property reads the current PricingItem, which must be a SyteTorPricingItem or
            // the cast throws.
            get { return ((SyteTorPricingItem)PricingItem).ID_GOODS; }
        }

        protected override bool Important
        {
            get { return ((SyteTorPricingItem)PricingItem).IMPORTANT; }
        }

        protected override long IdStore
        {
            get { return ((SyteTorPricingItem) PricingItem).ID_STORE; }
        }

        protected override long IdSupplier
        {
            get { return ((SyteTorPricingItem) PricingItem).ID_SUPPLIER; }
        }

        protected override Guid IdGosContractGoods
        {
            get { return ((SyteTorPricingItem) PricingItem).ID_GOS_CONTRACT_GOODS; }
        }
    }
}
