/*
 * Checks FrmDeliveryList, whose AddOrders takes rows of the internet-order list and turns them
 * into lines of the list in DataSource, which ToXml then writes out.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using ralraRex.InternetOrderDeliveryList.Client;
using Xunit;

namespace ralraRex.InternetOrder.Tests
{
    /// <summary>
    /// Part 131: the courier's delivery list form takes its orders from the internet-order list.
    /// </summary>
    public class DeliveryListFormTests
    {
        // Orders picked in the list become the list's lines (an order once), and the list is saved
        // with them, its number and its courier.
        [Fact]
        public void PickedOrdersBecomeTheListsLines()
        {
            // Only the three columns the form copies from each order row.
            var orders = new DataTable();
            orders.Columns.Add("ID_INTERNET_ORDER_GLOBAL", typeof(Guid));
            orders.Columns.Add("NUMBER_DOC", typeof(string));
            orders.Columns.Add("CHEQUE_SUMM", typeof(decimal));
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            DataRow a = orders.Rows.Add(first, "ИМ-1", 150m);
            DataRow b = orders.Rows.Add(second, "ИМ-2", 90m);

            using (var form = new FrmDeliveryList())
            {
                form.AddOrders(null, new[] { a, b });
                // Passing a row whose order is already a line adds nothing, so two lines remain.
                form.AddOrders(null, new[] { a });

                Assert.Equal(2, form.DataSource.Items.Count);
                // Lines keep the order the rows were added in and copy NUMBER_DOC and CHEQUE_SUMM
                // from them.
                Assert.Equal("ИМ-2", form.DataSource.Items[1].NUMBER_DOC);
                Assert.Equal(90m, form.DataSource.Items[1].CHEQUE_SUMM);
                // Each line is tied to the list through the list's own
                // ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL.
                Assert.Equal(form.DataSource.ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL, form.DataSource.Items[0].ID_INTERNET_ORDER_DELIVERY_LIST_GLOBAL);

                form.DataSource.NUMBER = 12;
                form.DataSource.COURIER_NAME = "Иванов";
                // ToXml writes NUMBER and COURIER_NAME as elements and one
                // INTERNET_ORDER_DELIVERY_LIST_ITEM per line, in line order.
                XElement xml = XElement.Parse(form.DataSource.ToXml());
                Assert.Equal("12", (string)xml.Element("NUMBER"));
                Assert.Equal("Иванов", (string)xml.Element("COURIER_NAME"));
                Assert.Equal(new[] { first.ToString(), second.ToString() },
                    new[] { (string)xml.Elements("INTERNET_ORDER_DELIVERY_LIST_ITEM").First().Element("ID_INTERNET_ORDER_GLOBAL"),
                            (string)xml.Elements("INTERNET_ORDER_DELIVERY_LIST_ITEM").Last().Element("ID_INTERNET_ORDER_GLOBAL") });
            }
        }
    }
}
