/*
 * Checks DRUG_STORE_ORDER_ITEM validation through its string indexer, once the controller's
 * ValidateItem is hooked onto the order. It also checks DrugStoreOrderController.IsDuplicate for
 * the same goods appearing twice.
 */
using ralraRex.DrugStoreOrder.Client;
using ralraRex.DrugStoreOrder.Server;
using Xunit;

namespace ralraRex.PartsD.Tests
{
    public class DrugStoreOrderTests
    {
        /// <summary>
        /// The controller hooks its item check on a loaded order; the edit grid reads the row's
        /// errors through IDataErrorInfo.
        /// </summary>
        [Fact]
        public void OrderLineWithoutPriceOrQuantityShowsErrors()
        {
            var order = new DRUG_STORE_ORDER();
            // The delegate is set before the items are added, so the indexer of each item can
            // reach the order's check.
            order.ValidateItem = new DrugStoreOrderController().ValidateItem;
            var good = new DRUG_STORE_ORDER_ITEM { IdGoods = 1, Price = 10m, Quantity = 2m };
            // A price of 0 and a quantity of -1 must both produce errors.
            var bad = new DRUG_STORE_ORDER_ITEM { IdGoods = 2, Price = 0m, Quantity = -1m };
            order.Items.Add(good);
            order.Items.Add(bad);

            // A valid line gives an empty string for both fields; concatenating them checks both
            // at once.
            Assert.Equal("", good["Price"] + good["Quantity"]);
            Assert.NotEmpty(bad["Price"]);
            Assert.NotEmpty(bad["Quantity"]);
        }

        [Fact]
        public void SameGoodsTwiceIsADuplicate()
        {
            var order = new DRUG_STORE_ORDER();
            var first = new DRUG_STORE_ORDER_ITEM { IdGoods = 5 };
            order.Items.Add(first);
            DRUG_STORE_ORDER_ITEM duplicate;

            Assert.True(DrugStoreOrderController.IsDuplicate(order, new DRUG_STORE_ORDER_ITEM { IdGoods = 5 }, out duplicate));
            Assert.Same(first, duplicate);
            // The item already in the order is not counted as a duplicate of itself.
            Assert.False(DrugStoreOrderController.IsDuplicate(order, first, out duplicate));
        }
    }
}
