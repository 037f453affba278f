using ralraRex.SyteTor.BusinessObject;
using ralraRex.SyteTor.Client;
using Xunit;

namespace ralraRex.Pricing.Tests
{
    public class SyteTorPriceListItemTests
    {
        [Fact]
        public void AReopenedEntryIsSavedWithTheProductNameAsItsGoods()
        {
            using (var form = new PriceListItemForm(false))
            {
                form.Object2Control(new SyteTorItem { Code = 5, Goods = "Аспирин", Price = 10 });
                var saved = new SyteTorItem();

                form.Control2Object(saved);

                Assert.Equal(5, saved.Code);
                Assert.Equal("Аспирин", saved.Goods);
            }
        }
    }
}
