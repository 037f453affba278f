using System.Reflection;
using System.Runtime.Serialization;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using Xunit;

namespace ralraRex.Pricing.Tests
{
    public class LinkedPricingModelsTests
    {
        [Theory]
        [InlineData(TypePriceSelectRule.FromMax, 120)]
        [InlineData(TypePriceSelectRule.UseMin, 100)]
        public void SelectRuleKeepsTheMatchingRetailPrice(TypePriceSelectRule rule, decimal expected)
        {
            // The constructor loads the linked models from the database, so the selection is called on a bare instance.
            object models = FormatterServices.GetUninitializedObject(typeof(LinkedPricingModels));
            MethodInfo select = typeof(LinkedPricingModels).GetMethod("SelectItem", BindingFlags.Instance | BindingFlags.NonPublic);
            var chosen = (IPricingItem)select.Invoke(models, new object[] { rule, new FakePricingItem { RETAIL_PRICE = 100 }, new FakePricingItem { RETAIL_PRICE = 120 } });
            Assert.Equal(expected, chosen.RETAIL_PRICE);
        }
    }
}
