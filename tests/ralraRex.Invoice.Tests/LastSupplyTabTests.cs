using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Invoice.Client.Controls;
using ralraRex.Pricing.Compilation;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class LastSupplyTabTests
    {
        private static LAST_LOT_INFO Lot(int groupId, string name, decimal priceSal)
        {
            var info = new LAST_LOT_INFO { Group = new LAST_LOT_GROUP { GROUP_ID = groupId, GROUP_NAME = name } };
            info.LotInfo.Add(new LOT_INFO { NAME = "Цена продажи", VALUE_TYPE = 3, VALUE_MONEY = priceSal, IS_PRICE_SAL = true });
            return info;
        }

        /// <summary>
        /// The last-supply tabs of the invoice line form: one tab a group in group order; the selected
        /// supply hands its sale price on, and not once writing is switched off.
        /// </summary>
        [Fact]
        public void TabsFollowGroupOrderAndAssignPriceOnlyWhenEnabled()
        {
            using (var tabs = new LastSupplyTabControl())
            {
                tabs.Init(new List<LAST_LOT_INFO> { Lot(2, "Сеть", 150m), Lot(1, "Аптека", 120m) });
                Assert.Equal(new[] { "Аптека", "Сеть" }, new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text });

                decimal assigned = 0;
                UCLastSupply supply = tabs.SelectedSupply();
                supply.AssignLastPrice += (s, e) => assigned = e.LastPrice;
                supply.DoAssignLastPrice();
                Assert.Equal(120m, assigned);

                assigned = 0;
                tabs.SetEnabled(false);
                supply.DoAssignLastPrice();
                Assert.Equal(0m, assigned);
            }
        }
    }
}
