/*
 * Pricing calculator for autorevaluation that takes the goods, store, supplier, contract line and
 * importance flag from the current PricingItem. That item must be an AutoRevaluationPricingItem
 * set before calculation. Any other type makes the casts throw, and a null item throws when a
 * property is read.
 */
using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client
{
  /// <summary>
  /// Калькулятор для автопереоценки.
  /// </summary>
  class AutoRevaluationCalculator : CachedPricingCalculator
  {
    /// <summary>
    /// When a calculator is created for a linked model in GetCalculator, linkedPricingModels is
    /// left null.
    /// </summary>
    public AutoRevaluationCalculator(long modelId, ILinkedPricingModels linkedPricingModels = null)
      : base(modelId, linkedPricingModels)
    {
    }

    protected override long IdGoods
    {
      get { return ((AutoRevaluationPricingItem) PricingItem).ID_GOODS; }
    }

    protected override bool Important
    {
      get { return ((AutoRevaluationPricingItem) PricingItem).IMPORTANT; }
    }

    protected override long IdStore
    {
      get { return ((AutoRevaluationPricingItem) PricingItem).ID_STORE; }
    }

    protected override long IdSupplier
    {
      get { return ((AutoRevaluationPricingItem) PricingItem).ID_SUPPLIER; }
    }

    protected override System.Guid IdGosContractGoods
    {
      get { return ((AutoRevaluationPricingItem) PricingItem).ID_GOS_CONTRACT_GOODS; }
    }
  }
}
