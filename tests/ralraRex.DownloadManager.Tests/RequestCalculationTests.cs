/*
 * Tests the request-calculation logic. UnmarketableParam marks goods unsold for longer than a day
 * limit and gives each group the sale date of its latest-selling member. SumValues must give the
 * same group totals when called again. RequestCalculationParams stores each parameter as XML
 * naming its class, while leaving this parameter out of the procedure XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Request.Calculation.BusinessObjects;
using ralraRex.Request.Calculation.Client;
using ralraRex.Request.Calculation.Server;
using Xunit;

namespace ralraRex.DownloadManager.Tests
{
    public class RequestCalculationTests
    {
        /// <summary>
        /// Builds a goods row in the given group with one period. The period holds one sale of
        /// quantity 1 for each day count back from now, plus a zero-quantity entry dated today.
        /// neverSold has only that zero entry and is still marked unmarketable, so zero quantities
        /// do not count as sales.
        /// </summary>
        private static REQUEST_CALCULATION_ITEM Goods(Guid group, params int[] daysAgoSold)
        {
            var item = new REQUEST_CALCULATION_ITEM { ID_GOODS = Guid.NewGuid(), ID_GOODS_CLASSIFIER = group };
            var period = new PERIODS();
            foreach (int days in daysAgoSold)
                period.GRAPH.Add(new NEED_GOODS_GRAPH { DATE = DateTime.Now.AddDays(-days), QTY = 1 });
            period.GRAPH.Add(new NEED_GOODS_GRAPH { DATE = DateTime.Now, QTY = 0 });
            item.PERIODS.Add(period);
            return item;
        }

        [Fact]
        public void GoodsUnsoldLongerThanTheLimitAreUnmarketableAndTheGroupFollowsItsBestSeller()
        {
            var group = new REQUEST_CALCULATION_ITEM { ID_GOODS = Guid.NewGuid(), IS_GROUP = true };
            // With a 90-day limit, stale last sold 120 days ago, so it is unmarketable. selling
            // sold 10 days ago, so it is not, although it also sold 300 days ago: the latest sale
            // decides.
            REQUEST_CALCULATION_ITEM stale = Goods(group.ID_GOODS, 200, 120);
            REQUEST_CALCULATION_ITEM selling = Goods(group.ID_GOODS, 300, 10);
            REQUEST_CALCULATION_ITEM neverSold = Goods(group.ID_GOODS);
            var request = new REQUEST_CALCULATION();
            request.ITEMS.AddRange(new[] { group, stale, selling, neverSold });

            string error;
            new UnmarketableParam { DaysUnmarketable = 90 }.Calculate(request, out error);

            Assert.True(stale.UNMARKETABLE_GOODS);
            Assert.False(selling.UNMARKETABLE_GOODS);
            Assert.True(neverSold.UNMARKETABLE_GOODS);
            // The group takes the latest member sale date, which is selling's, and so is not
            // unmarketable itself.
            Assert.Equal(selling.LAST_SALE_DATE, group.LAST_SALE_DATE);
            Assert.False(group.UNMARKETABLE_GOODS);
            // On success the error comes back as an empty string, not null.
            Assert.Equal(string.Empty, error);
        }

        [Fact]
        public void SummingAgainLeavesTheGroupGoodsOnTheWayUnchanged()
        {
            var group = new REQUEST_CALCULATION_ITEM { ID_GOODS = Guid.NewGuid(), IS_GROUP = true };
            var request = new REQUEST_CALCULATION();
            request.ITEMS.AddRange(new[] { group, new REQUEST_CALCULATION_ITEM { ID_GOODS_CLASSIFIER = group.ID_GOODS, ON_THE_WAY = 4 } });

            var bl = new REQUEST_CALCULATION_BL();
            // The second call must leave 4, not 8, so the group's total is rebuilt from its
            // members each time rather than accumulated.
            bl.SumValues(request);
            bl.SumValues(request);

            Assert.Equal(4, group.ON_THE_WAY);
        }

        [Fact]
        public void StoredParametersNameTheirClassAndOnlyDbParametersGoToTheProcedure()
        {
            var parameters = new RequestCalculationParams();
            parameters.Parameters.Add(new UnmarketableParam { DaysUnmarketable = 45 });

            XmlDocument stored = parameters.ToXml();
            // ToXml writes each parameter as /PARAMETERS/PARAM with a CLASS_NAME holding the short
            // class name. FromXml on that same node restores DaysUnmarketable as 45.
            Assert.Equal("UnmarketableParam", stored.SelectSingleNode("/PARAMETERS/PARAM/CLASS_NAME").InnerText);
            var loaded = new UnmarketableParam();
            loaded.FromXml(stored.SelectSingleNode("/PARAMETERS/PARAM"));
            Assert.Equal(45, loaded.DaysUnmarketable);

            // MakeDbXml must emit no daysUnmarketable node for this parameter.
            Assert.Null(parameters.MakeDbXml().SelectSingleNode("/XML/daysUnmarketable"));
        }
    }
}
