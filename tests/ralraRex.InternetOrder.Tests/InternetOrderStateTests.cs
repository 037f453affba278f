using System;
using System.Data;
using ralraRex.InternetOrderDeliveryList.Client;
using Xunit;

namespace ralraRex.InternetOrder.Tests
{
    /// <summary>
    /// The delivery list made from an order (131): an order without a courier service is refused.
    /// </summary>
    public class InternetOrderStateTests
    {
        [Fact]
        public void DeliveryListByOrder_RefusesOrderWithoutCourierService()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID_COURIER_SERVICE_GLOBAL", typeof(Guid));
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            DataRow row = table.Rows.Add(DBNull.Value, "PRINTED");
            DeliveryListCreateByInternetOrderIdAction action = new DeliveryListCreateByInternetOrderIdAction();

            Assert.True(action.IsEnabled(null, row));
            Assert.Throws<Exception>(() => action.Execute(null, row));
        }
    }
}
