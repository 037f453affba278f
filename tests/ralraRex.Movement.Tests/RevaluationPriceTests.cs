/*
 * Checks how Price4GoodsFinder picks a price for one revaluation line from the act's lines of the
 * same goods, using the max, min and average strategies. Line prices are compared per unit through
 * NUMERATOR and DENOMINATOR, and a line with no companions keeps its own price.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Client;
using Xunit;

namespace ralraRex.Movement.Tests
{
    public class RevaluationPriceTests
    {
        /// <summary>
        /// Every line built here is goods 7. Packaging defaults to 1/1, so the price is already per
        /// unit.
        /// </summary>
        private static ACT_REVALUATION2_ITEM Line(decimal oldPrice, int numerator = 1, int denominator = 1)
        {
            return new ACT_REVALUATION2_ITEM { ID_GOODS = 7, OLD_PRICE = oldPrice, NUMERATOR = numerator, DENOMINATOR = denominator };
        }

        [Fact]
        public void PriceIsTakenFromOtherLinesOfTheSameGoods()
        {
            var item = Line(12);
            // The goods 8 line at 99 must be ignored; if it were counted, the max would be 99, not
            // 14.
            var act = new ACT_REVALUATION2(new[] { item, Line(10), Line(14), new ACT_REVALUATION2_ITEM { ID_GOODS = 8, OLD_PRICE = 99, NUMERATOR = 1, DENOMINATOR = 1 } });

            Assert.Equal(14m, Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsMax()));
            Assert.Equal(10m, Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsMin()));
            Assert.Equal(12m, Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsAvg()));
        }

        [Fact]
        public void PackagingIsNormalisedAndAloneLineKeepsItsPrice()
        {
            // 120 for a pack of 10 is 12 a unit: the line sold by the unit gets 12.
            var item = Line(11);
            var act = new ACT_REVALUATION2(new[] { item, Line(120, 10, 1) });
            Assert.Equal(12m, Price4GoodsFinder.FindPrice4Goods(act, item, new FindPrice4GoodsMax()));

            var alone = Line(11);
            // An act holding only this line gives back its own 11, even with the min strategy.
            Assert.Equal(11m, Price4GoodsFinder.FindPrice4Goods(new ACT_REVALUATION2(new[] { alone }), alone, new FindPrice4GoodsMin()));
        }
    }
}
