/*
 * Tells the pricing engine to price revaluation-request rows as an act source.
 */
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public class RevaluationRequestPricingEnvironment: IPricingEnvironment
    {
        public PricingSourceType PricingSource
        {
            get { return PricingSourceType.Act; }
        }
    }
}
