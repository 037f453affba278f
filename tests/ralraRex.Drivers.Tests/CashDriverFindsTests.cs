using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ralraRex.ARMCasher.FiscalBox;
using ralraRex.KKMWrapper;
using Xunit;

namespace ralraRex.Drivers.Tests
{
    /// <summary>
    /// The FiscalBox driver (026) posts the cheque as an order in JSON to the box and reads the
    /// box's answer; here the box is a handler in place of the driver's HTTP client that keeps the
    /// order and gives the answer.
    /// </summary>
    public class CashDriverFindsTests
    {
        [Fact]
        public void SaleSendsItsGoodsToTheFiscalBox()
        {
            var box = new FiscalBox("{\"is_success\":true,\"data\":{\"receipt_count\":7}}");
            var cheque = new KKM_CHEQUE(null, "Cash", true, 0, DateTime.Now, false, null, null) { SUMM = 100, SUM_CASH = 100 };
            cheque.CHEQUE_ITEMS.Add(new KKM_CHEQUE_ITEM { GOODS_NAME = "Аспирин", QUANTITY = 2, PriceWithoutDiscount = 50, SUMM = 100, VAT_SAL = 10 });

            long number = box.Driver.PrintCheque(cheque, null, null);

            Assert.Equal(7, number);
            var products = Assert.IsType<JArray>(box.Order["products"]);
            Assert.Single(products);
            Assert.Equal("Аспирин", (string)products[0]["name"]);
            Assert.Equal(2000, (double)products[0]["amount"]);
        }

        /// <summary>A sale paid by card alone is not sent as paid in cash as well.</summary>
        [Fact]
        public void CardSaleIsNotPaidInCashToo()
        {
            var box = new FiscalBox("{\"is_success\":true,\"data\":{\"receipt_count\":8}}");
            var cheque = new KKM_CHEQUE(null, "Card", true, 0, DateTime.Now, false, null, null) { SUMM = 100, SUM_CARD = 100 };
            cheque.CHEQUE_ITEMS.Add(new KKM_CHEQUE_ITEM { GOODS_NAME = "Аспирин", QUANTITY = 1, PriceWithoutDiscount = 100, SUMM = 100, VAT_SAL = 10 });

            box.Driver.PrintCheque(cheque, null, null);

            Assert.Equal(0, (long)box.Order["received_cash"]);
            Assert.Equal(10000, (long)box.Order["received_card"]);
        }

        /// <summary>A cheque the box refuses reaches the caller as an error, not as printed.</summary>
        [Fact]
        public void RefusedChequeIsNotReportedAsPrinted()
        {
            var box = new FiscalBox("{\"is_success\":false,\"error\":{\"code\":12,\"message\":\"Смена не открыта\"}}");
            var cheque = new KKM_CHEQUE(null, "Cash", true, 0, DateTime.Now, false, null, null) { SUMM = 100, SUM_CASH = 100 };
            cheque.CHEQUE_ITEMS.Add(new KKM_CHEQUE_ITEM { GOODS_NAME = "Аспирин", QUANTITY = 1, PriceWithoutDiscount = 100, SUMM = 100, VAT_SAL = 10 });

            Exception ex = Assert.ThrowsAny<Exception>(() => box.Driver.PrintCheque(cheque, null, null));

            Assert.Contains("Смена не открыта", ex.Message);
        }

        /// <summary>A driver whose HTTP client answers every request with the given JSON.</summary>
        private class FiscalBox : HttpMessageHandler
        {
            private readonly string _answer;

            public FiscalBox(string answer)
            {
                _answer = answer;
                Driver = new FiscalBoxDriver { IpAddress = "127.0.0.1", IpPortNumber = 8443 };
                typeof(FiscalBoxDriver).GetField("Client", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(Driver, new HttpClient(this));
            }

            public FiscalBoxDriver Driver { get; private set; }

            /// <summary>The last order the driver sent.</summary>
            public JObject Order { get; private set; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Order = JObject.Parse(request.Content.ReadAsStringAsync().Result);
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
                {
                    Content = new StringContent(_answer, Encoding.UTF8, "application/json")
                });
            }
        }
    }
}
