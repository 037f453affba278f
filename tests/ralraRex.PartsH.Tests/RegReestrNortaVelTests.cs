/*
 * Checks the register list's static filter and the marketplace order actions, none of which needs
 * a running client. The plug-in module is created by assembly and type name, the filter runs over
 * an in-memory list, and the order actions decide whether they are enabled from bare DataTable
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.NortaVel.UI;
using ralraRex.NortaVel.UI.Forms;
using ralraRex.RegReestr.BusinessObjects;
using ralraRex.RegReestr.Client;
using Xunit;

namespace ralraRex.PartsH.Tests
{
    /// <summary>
    /// 177's register list window (opened by its plug-in module) and 236's marketplace order actions.
    /// </summary>
    public class RegReestrNortaVelTests
    {
        [Fact]
        public void RegisterListFiltersByTextAndPrice()
        {
            Assert.IsAssignableFrom<IPluginModule>(Utils.CreateInstance("ralraRex.RegReestr", "ralraRex.RegReestr.Client.RegReestrPluginModule"));
            var list = new List<REG_REESTR>
            {
                new REG_REESTR { TN = "Аспирин", MNN = "Ацетилсалициловая кислота", PRICE = 50 },
                new REG_REESTR { TN = "Но-шпа", MNN = "Дротаверин", PRICE = 150 },
            };
            // "дротав" matches only the second row, through its MNN and in a different case, so
            // the text search ignores case and is not limited to TN. None leaves the price out.
            Assert.Equal(new[] { "Но-шпа" }, RegReestrListForm.Filter(list, "дротав", RegReestrPriceNumericCompare.None, 0).ConvertAll(r => r.TN));
            // An empty text matches every row, so only the price decides: 50 is lower than 100 and
            // 150 is not.
            Assert.Equal(new[] { "Аспирин" }, RegReestrListForm.Filter(list, "", RegReestrPriceNumericCompare.LowerThan, 100).ConvertAll(r => r.TN));
            // Text and price must both hold. "аспирин" matches the first row, but its price of 50
            // fails the >= 100 check, so nothing remains.
            Assert.Empty(RegReestrListForm.Filter(list, "аспирин", RegReestrPriceNumericCompare.GreaterThanOrEqual, 100));
        }

        [Fact]
        public void OrderActionsJoinAndTheOrderNeedsAPhone()
        {
            var table = new DataTable();
            table.Columns.Add("ORDER_ID", typeof(string));
            table.Columns.Add("CANCELLED_DATE", typeof(DateTime));
            var cancel = (IPluginGridAction)Utils.CreateInstance("ralraRex.NortaVel.UI", "ralraRex.NortaVel.UI.Actions.OrderCancelAction");
            // Cancel is enabled for an order with no CANCELLED_DATE and disabled once the order
            // has one, as the next row shows.
            Assert.True(cancel.IsEnabled(null, table.Rows.Add("15", DBNull.Value)));
            Assert.False(cancel.IsEnabled(null, table.Rows.Add("16", DateTime.Today)));
            // The edit action reports disabled when it is given neither a grid nor a row.
            Assert.False(((IPluginGridAction)Utils.CreateInstance("ralraRex.NortaVel.UI", "ralraRex.NortaVel.UI.Actions.OrdersEditAction")).IsEnabled(null, null));

            using (var form = new EditOrderForm())
            {
                var order = new NortavelBL.NortavelOrder { ORDER_ID = "15", BUYER_NAME = "Иван" };
                form.ShowOrder(order, new List<NortavelBL.NortavelOrderItem>());
                // The order has a buyer name but no phone, so taking the controls back into the
                // object fails and returns false.
                Assert.False(form.Control2Object());
            }
        }
    }
}
