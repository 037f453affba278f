using System;
using System.Linq;
using System.Net;
using System.Threading;
using ralraRex.Evotor.Api;
using ralraRex.Evotor.Api.Models.Transactions;
using Xunit;

namespace ralraRex.PartsD.Tests
{
    public class EvotorApiTests
    {
        /// <summary>
        /// The importer takes cheque lines and payments from a document's transactions by their
        /// class (OfType), so each transaction must come back as the class its type names.
        /// </summary>
        [Fact]
        public void DocumentsComeWithTypedTransactions()
        {
            string prefix = MiveNixApiTests.FreePrefix();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                var served = MiveNixApiTests.ServeOnce(listener, 200,
                    "[{\"uuid\":\"d1\",\"type\":\"SELL\",\"number\":12,\"closeSum\":\"100\",\"transactions\":[" +
                    "{\"type\":\"REGISTER_POSITION\",\"commodityUuid\":\"c1\",\"quantity\":2,\"price\":50,\"sum\":100,\"resultSum\":90}," +
                    "{\"type\":\"PAYMENT\",\"sum\":90,\"paymentType\":\"CARD\"},{\"type\":\"DISCOUNT\"}]}]");

                var response = new EvotorApiV1(prefix, "tok").GetDocumentsAsync("s1", null, null, null,
                    new[] { "SELL", "PAYBACK" }, CancellationToken.None).Result;

                Assert.Equal(200, response.HttpCode);
                var document = response.Content.Single();
                Assert.Equal(12L, document.Number);
                Assert.Equal(90m, document.Transactions.OfType<RegisterPosition>().Single().ResultSum);
                Assert.Equal("CARD", document.Transactions.OfType<Payment>().Single().PaymentType);
                Assert.Equal(3, document.Transactions.Count);
                Assert.Equal("tok", served.Result[3]);
                Assert.Equal("/api/v1/inventories/stores/s1/documents?types=SELL%2CPAYBACK", served.Result[4]);
            }
        }

        [Fact]
        public void RefusalKeepsCodeAndTextForTheCaller()
        {
            string prefix = MiveNixApiTests.FreePrefix();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                MiveNixApiTests.ServeOnce(listener, 401, "bad token");

                var response = new EvotorApiV1(prefix, "tok").GetStoresAsync(CancellationToken.None).Result;

                Assert.Equal(401, response.HttpCode);
                Assert.Equal("bad token", response.Response);
                Assert.Null(response.Content);
            }
        }
    }
}
