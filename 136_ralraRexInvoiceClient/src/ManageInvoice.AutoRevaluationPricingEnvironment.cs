using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client
{
  /// <summary>
  /// Окружение выполнения автопереоценки.
  /// </summary>
  class AutoRevaluationPricingEnvironment : IPricingEnvironment
  {
    public PricingSourceType PricingSource
    {
      // Tells the pricing engine that it prices a revaluation of the stock remains.
      get { return PricingSourceType.Revaluation; }
    }
  }
}
