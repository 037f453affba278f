using System.Linq;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using Xunit;

namespace ralraRex.Pricing.Tests
{
    public class PricingConditionOperatorTests
    {
        /// <summary>
        /// The pricing condition window offers a parameter's operators less those the calculator
        /// can't evaluate: "child of" (LIKE), which the supplier checks keep. The operator is saved
        /// under its PRICING_COMPARE_TYPE_* code whatever name the caller gives it.
        /// </summary>
        [Fact]
        public void PricingConditionsOfferNoChildOfAndSaveOperatorsByTheirCodes()
        {
            var contractor = new PRICING_CONDITION_PARAM { NAME = "CONTRACTOR", PARAM_TYPE = PRICING_CONDITION_PARAM.TypeRef };

            var offered = contractor.ValidOperators().Where(PricingCalculator.IsSupportedOperator).ToList();

            Assert.Contains(EPricingCompareType.PRICING_COMPARE_TYPE_NOT_IN, offered);
            Assert.DoesNotContain(EPricingCompareType.PRICING_COMPARE_TYPE_CHILD_OF, offered);
            Assert.Contains(EPricingCompareType.PRICING_COMPARE_TYPE_CHILD_OF, contractor.ValidOperators());

            var condition = new PRICING_CONDITION { CompareType = EPricingCompareType.In };
            Assert.Equal("PRICING_COMPARE_TYPE_IN", condition.COMPARE_TYPE);
            Assert.Equal(EPricingCompareType.PRICING_COMPARE_TYPE_IN, condition.CompareType);
        }
    }
}
