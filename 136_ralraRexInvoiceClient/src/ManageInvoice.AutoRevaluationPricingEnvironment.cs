/*
 * Makes the calculators price items against remains as the pricing source.
 */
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
      get { return PricingSourceType.Remains; }
    }
  }
}
