/*
 * Checks that rounding up, rounding down and nearest rounding move a price to a multiple of the
 * step.
 */
using ralraRex.Pricing.Compilation;
using Xunit;

namespace ralraRex.Pricing.Tests
{
    public class RoundingMethodsTests
    {
        /// <summary>
        /// 7.3 lies between 7.0 and 7.5 and is nearer to 7.5. 12.3 is already a multiple of 0.1, so
        /// all three methods keep it.
        /// </summary>
        [Theory]
        [InlineData(7.3, 0.5, 7.5, 7.0, 7.5)]
        [InlineData(12.3, 0.1, 12.3, 12.3, 12.3)]
        public void RetailPriceSnapsToPrecisionStep(decimal price, decimal step, decimal up, decimal down, decimal math)
        {
            Assert.Equal(up, RoundingMethods.RoundUp(price, step));
            Assert.Equal(down, RoundingMethods.RoundDown(price, step));
            Assert.Equal(math, RoundingMethods.RoundMath(price, step));
        }
    }
}
