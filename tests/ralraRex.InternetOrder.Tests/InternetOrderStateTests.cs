using System;
using System.Data;
using System.Xml;
using ralraRex.InternetOrder.Client;
using ralraRex.InternetOrder.CourierService.Client;
using ralraRex.InternetOrder.InternetOrderMetro.Client;
using ralraRex.InternetOrderDeliveryList.Client;
using Xunit;
using CourierServiceObject = ralraRex.InternetOrder.CourierService.BusinessObjects.CourierService;

namespace ralraRex.InternetOrder.Tests
{
    /// <summary>
    /// The order-state actions of part 129 (the cash register's wait/sent moves, done), the courier
    /// dictionary's controller, the dictionaries' filter and the delivery list made from an order (131).
    /// </summary>
    public class InternetOrderStateTests
    {
        private static DataRow Row(string documentState, bool prepayment = false)
        {
            DataTable table = new DataTable();
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            table.Columns.Add("INTERNET_ORDER_PREPAYMENT", typeof(bool));
            table.Columns.Add("IS_HUB_ITEM_EXISTS", typeof(string));
            return table.Rows.Add(documentState, prepayment, null);
        }

        [Fact]
        public void WaitAndWaitHub_OnlyFromNewOrEditedOrder_WaitHubNeedsHubGoods()
        {
            InternetOrderWaitAction wait = new InternetOrderWaitAction();
            InternetOrderWaitHubAction waitHub = new InternetOrderWaitHubAction();

            Assert.True(wait.IsEnabledInner("NEW"));
            Assert.True(wait.IsEnabledInner("SAVE"));
            Assert.False(wait.IsEnabledInner("PROC"));
            Assert.False(wait.IsEnabled(null, null));
            Assert.True(waitHub.IsEnabledInner("SAVE", "HUB"));
            Assert.False(waitHub.IsEnabledInner("SAVE", null));
            Assert.False(waitHub.IsEnabledInner("DONE", "HUB"));
        }

        [Fact]
        public void SentAndSentBack_MoveBetweenDeferredChequeAndCourier()
        {
            Assert.True(new InternetOrderSentAction().IsEnabledInner("PROC"));
            Assert.False(new InternetOrderSentAction().IsEnabledInner("SAVE"));
            Assert.True(new InternetOrderSentBackAction().IsEnabled(null, Row("SENT")));
            Assert.False(new InternetOrderSentBackAction().IsEnabledInner("PROC"));
        }

        [Fact]
        public void Done_OnlyForPrintedSentOrReturned()
        {
            InternetOrderDoneAction done = new InternetOrderDoneAction();

            Assert.True(done.IsEnabled(null, Row("PRINTED")));
            Assert.True(done.IsEnabled(null, Row("RETURN")));
            Assert.False(done.IsEnabled(null, Row("SAVE")));
            Assert.False(done.IsEnabled(null, null));
        }

        [Fact]
        public void CourierServiceController_DeletedServiceIsReadOnly_NamedServicePasses()
        {
            CourierServiceController controller = new CourierServiceController();

            Assert.True(controller.CanModifyObject(new CourierServiceObject()));
            Assert.False(controller.CanModifyObject(new CourierServiceObject { DATE_DELETED = DateTime.Today }));
            Assert.True(controller.Validate(new CourierServiceObject { NAME = "Курьер" }));
        }

        [Fact]
        public void MetroFilter_SendsTypedNameToTheListQuery()
        {
            InternetOrderMetroFilterComponent filter = new InternetOrderMetroFilterComponent();
            ((System.Windows.Forms.TextBox)filter.Controls[1]).Text = " Арбатская ";

            XmlDocument xml = new XmlDocument();
            xml.LoadXml((string)filter.GetValues(null)[0]);

            Assert.Equal("Арбатская", filter.FilterName);
            Assert.Equal("Арбатская", xml.SelectSingleNode("//NAME").InnerText);
        }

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
