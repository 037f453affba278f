using System;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.PriceList.PriceList.Client;
using Xunit;

namespace ralraRex.PriceList.Tests
{
    /// <summary>
    /// The price-list editor the controller opens: the formula is taken back into the list.
    /// </summary>
    public class PriceListFormTests
    {
        [Fact]
        public void FormulaIsTakenBackIntoTheList()
        {
            var list = new PRICE_LIST { FORMULA = "ЦРсНДС", ID_PRICE_LIST_TYPE = Guid.NewGuid(), ID_STORE = 3 };
            using (var form = new PriceListForm())
            {
                form.Object2Control(list);
                list.FORMULA = null;
                form.Control2Object(list);
                Assert.Equal("ЦРсНДС", list.FORMULA);
                Assert.True(form.ValidateObject(list));
            }
        }
    }
}
