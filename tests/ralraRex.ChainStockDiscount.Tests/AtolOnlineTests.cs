/*
 * Tests for the AtolOnline program and its cheque handling. One test invokes Program.Main by
 * reflection and checks its exit code. One checks JobManager.CanCloseSession against two
 * incomplete Settings. Two check how DiscountManager.ApplyDiscountToCheque matches discount
 * records to cheque lines. One checks CalculateFields on a sale cheque, and the last sends a
 * request through ConnectionManager to a one-shot local HttpListener. The tests share no state;
 * each builds its own objects.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using ralraRex.AtolOnline.BusinessLogic;
using ralraRex.AtolOnline.Jobs;
using ralraRex.AtolOnline.Transport;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.Discount2.BusinessObjects;
using Xunit;

namespace ralraRex.ChainStockDiscount.Tests
{
    public class AtolOnlineTests
    {
        [Fact]
        public void ProgramStopsWithoutTheAtolOnlineSettings()
        {
            // Main is private and static, so it is looked up by name in JobManager's assembly; the
            // null argument array only fits a Main that takes no parameters.
            var main = typeof(JobManager).Assembly.GetType("ralraRex.AtolOnline.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(1, (int)main.Invoke(null, null));
        }

        [Fact]
        public void SessionIsNotClosedWithoutAnOpenSession()
        {
            // The first settings carry a session date of yesterday but no session id; the second
            // carry an id but no date; either must refuse the close.
            var manager = new JobManager(new JobCloseSession()) { Settings = new Settings { SessionDate = DateTime.Now.AddDays(-1) } };
            Assert.False(manager.CanCloseSession());

            manager.Settings = new Settings { IdCashSessionGlobal = Guid.NewGuid() };
            Assert.False(manager.CanCloseSession());
        }

        [Fact]
        public void DiscountsGoOnlyToLinesOfTheirLotAndProgramsAreTagged()
        {
            Guid lotA = Guid.NewGuid(), lotB = Guid.NewGuid(), program = Guid.NewGuid();
            var cheque = new CHEQUE_ONLINE();
            var first = new CHEQUE_ONLINE_ITEM { ID_LOT_GLOBAL = lotA, ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid() };
            var second = new CHEQUE_ONLINE_ITEM { ID_LOT_GLOBAL = lotB, ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid() };
            cheque.CHEQUE_ITEMS.Add(first);
            cheque.CHEQUE_ITEMS.Add(second);

            // The second record names a lot no line has, so nothing may be made from it.
            DiscountManager.ApplyDiscountToCheque(cheque, new[]
            {
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = lotA, ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 12.345m, INFO_ON_ITEM = 1 },
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = Guid.NewGuid(), ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 5m }
            });

            var made = Assert.Single(first.Discount2MakeItemList);
            Assert.Equal(program, made.ID_DISCOUNT2_PROGRAM_GLOBAL);
            Assert.Equal(first.ID_CHEQUE_ITEM_GLOBAL, made.ID_CHEQUE_ITEM_GLOBAL);
            // 12.345 is stored as 12.35: rounded to two places with the midpoint going up, where
            // banker's rounding would give 12.34.
            Assert.Equal(12.35m, made.AMOUNT);
            // The record's INFO_ON_ITEM of 1 becomes true on the made item.
            Assert.True(made.INFO_ON_ITEM);
            Assert.Empty(second.Discount2MakeItemList);
        }

        [Fact]
        public void TwoLinesOfOneLotEachTakeOnlyTheirOwnRecord()
        {
            Guid lot = Guid.NewGuid(), program = Guid.NewGuid();
            var cheque = new CHEQUE_ONLINE();
            var first = new CHEQUE_ONLINE_ITEM { ID_LOT_GLOBAL = lot, ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid() };
            var second = new CHEQUE_ONLINE_ITEM { ID_LOT_GLOBAL = lot, ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid() };
            cheque.CHEQUE_ITEMS.Add(first);
            cheque.CHEQUE_ITEMS.Add(second);

            // Both records share lot and program, so they can only be told apart by order: the
            // first line must take the 10 record and the second the 20 one, each record used once.
            DiscountManager.ApplyDiscountToCheque(cheque, new[]
            {
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = lot, ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 10m },
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = lot, ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 20m }
            });

            Assert.Equal(10m, Assert.Single(first.Discount2MakeItemList).AMOUNT);
            Assert.Equal(20m, Assert.Single(second.Discount2MakeItemList).AMOUNT);
        }

        [Fact]
        public void SaleChequeTotalsAreRecalculated()
        {
            var cheque = new CHEQUE_ONLINE { CHEQUE_TYPE_ENUM = ChequeType.Sale };
            cheque.CHEQUE_ITEMS.Add(new CHEQUE_ONLINE_ITEM { LOT_PRICE_VAT = 10m, QUANTITY = 3m });
            cheque.CalculateFields();
            // 10 × 3 = 30 for the one line.
            Assert.Equal(30m, cheque.SUMM);
        }

        [Fact]
        public void JsonRequestIsSentAndAnUnreachableServiceGivesAFailedResponse()
        {
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so HttpListener can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            string received = null;
            // The service answers exactly one request, keeps its body for the later assert and
            // replies with a token JSON.
            Task service = Task.Run(() =>
            {
                HttpListenerContext ctx = http.GetContext();
                using (var reader = new StreamReader(ctx.Request.InputStream))
                    received = reader.ReadToEnd();
                byte[] body = Encoding.UTF8.GetBytes("{\"token\":\"t-1\"}");
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            });
            // A factory, so each send gets its own request object.
            Func<SimpleRequest> login = () => new SimpleRequest
            {
                Url = "http://127.0.0.1:" + port + "/possystem/v4/getToken", Method = "POST",
                ContentType = "application/json", Accept = "application/json", ConnectionTimeout = 5,
                Body = "{\"login\":\"l\",\"pass\":\"p\"}"
            };
            var manager = new ralraRex.AtolOnline.Transport.ConnectionManager();

            SimpleResponse answer;
            try
            {
                answer = manager.SendRequestAndGetResponse(login());
                // Waiting for the service makes sure received has been set before it is asserted.
                service.Wait(5000);
            }
            finally
            {
                // Stopped in finally so the port is freed even if the send throws; afterwards
                // nothing listens there, which the last assert relies on.
                http.Stop();
            }

            Assert.True(answer.Success);
            Assert.Equal("{\"token\":\"t-1\"}", answer.Body);
            Assert.Equal("{\"login\":\"l\",\"pass\":\"p\"}", received);
            // Nothing listens on the port now: the failure comes back as a response.
            Assert.False(manager.SendRequestAndGetResponse(login()).Success);
        }
    }
}
