using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Discount;
using ralraRex.ARMBusinessLogic.Discount.Managers;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasher.Loyalty.PCX;
using ralraRex.ARMCasher.LSPoint.Worker;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Loyalty;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The discount and loyalty side of the cash desk: discount rows laid on the cheque lines,
    /// the cash rounding discount, a loyalty programme's compatibility with the cheque's discounts,
    /// and the LS Point processing client.
    /// </summary>
    public class DiscountLoyaltyTests
    {
        private static CHEQUE Cheque(params decimal[] sums)
        {
            var cheque = new CHEQUE();
            foreach (decimal sum in sums)
                cheque.CHEQUE_ITEMS.Add(new CHEQUE_ITEM { ID_LOT_GLOBAL = Guid.NewGuid(), LOT_PRICE_VAT = sum, PRICE = sum, QUANTITY = 1 });
            cheque.CalculateFields();
            return cheque;
        }

        [Fact]
        public void DiscountValuesBecomeRowsOnTheLinesOfTheirLotAndOthersAreDropped()
        {
            CHEQUE cheque = Cheque(100m, 50m);
            CHEQUE_ITEM first = cheque.CHEQUE_ITEMS[0];
            var program = Guid.NewGuid();

            DiscountManager.ApplyDiscountToCheque(cheque, new[]
            {
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = first.ID_LOT_GLOBAL, ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 10.004m, DISCOUNT2_NAME = "Акция" },
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = Guid.NewGuid(), ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 5m }
            });

            DISCOUNT2_MAKE_ITEM row = Assert.Single(cheque.DiscountList);
            Assert.Equal(first.ID_CHEQUE_ITEM_GLOBAL, row.ID_CHEQUE_ITEM_GLOBAL);
            Assert.Equal(program, row.ID_DISCOUNT2_PROGRAM_GLOBAL);
            Assert.Equal(10m, row.AMOUNT);
            Assert.Equal(140m, cheque.SUMM);
        }

        private class RoundingSettings : RoundingDiscountDataManager
        {
            private readonly ARM_DISCOUNT2_PROGRAM _program;

            public RoundingSettings(ARM_DISCOUNT2_PROGRAM program) : base(null)
            {
                _program = program;
            }

            public override ARM_DISCOUNT2_PROGRAM GetRoundingProgram()
            {
                return _program;
            }
        }

        [Fact]
        public void CashRoundsTheSumDownToTheStepAndOtherPaymentsTakeTheRoundingOff()
        {
            CHEQUE cheque = Cheque(100.40m, 50.35m);
            var rounding = new RoundingDiscount(new RoundingSettings(new ARM_DISCOUNT2_PROGRAM { NAME = "Округление", DISCOUNT_VALUE = 0.5m }));

            rounding.Apply(cheque, true);
            cheque.CalculateFields();
            Assert.Equal(150.50m, cheque.SUMM);
            Assert.All(cheque.DiscountList, d => Assert.Equal(ARM_DISCOUNT2_PROGRAM.RoundingDiscountGUID, d.ID_DISCOUNT2_PROGRAM_GLOBAL));

            rounding.Apply(cheque, true);
            cheque.CalculateFields();
            Assert.Equal(150.50m, cheque.SUMM);

            rounding.Apply(cheque, false);
            cheque.CalculateFields();
            Assert.Equal(150.75m, cheque.SUMM);
            Assert.Empty(cheque.DiscountList);
        }

        private class Program : ILoyaltyProgram
        {
            public Program(LoyaltyType type, params Guid[] incompatible)
            {
                LoyaltyType = type;
                Incompatible = incompatible;
            }

            public Guid[] Incompatible { get; private set; }
            public string Name { get { return LoyaltyType.ToString(); } }
            public LoyaltyType LoyaltyType { get; private set; }
            public Guid IdGlobal { get; } = Guid.NewGuid();
            public int SortOrder { get { return 0; } }
            public bool IsExplicitDiscount { get { return true; } }
            public bool IsCompatibleTo(Guid idDiscount) { return !Incompatible.Contains(idDiscount); }
            public object GetLoyaltyParams() { return null; }
            public void PreOrderCalculation(CHEQUE cheque) { }
            public LoyaltyCardInfo GetLoyaltyCardInfo(bool refresh) { return null; }
            public DISCOUNT2_CARD_POLICY GetLoyaltyCard() { return null; }
            public void BeginTransaction() { }
            public void Debit(CHEQUE cheque, decimal points) { }
            public void Charge(CHEQUE cheque) { }
            public void Commit() { }
            public void Rollback() { }
            public ILpTransResult RefundDebit(CHEQUE b, CHEQUE r, System.Collections.Generic.List<CHEQUE> l) { return null; }
            public ILpTransResult RefundCharge(CHEQUE b, CHEQUE r, System.Collections.Generic.List<CHEQUE> l) { return null; }
        }

        [Fact]
        public void LoyaltyProgrammeClashesWithTheDiscountsItRefusesAndWithItsOwnTypeOnTheCheque()
        {
            var refused = new DISCOUNT2_PROGRAM { ID_DISCOUNT2_PROGRAM_GLOBAL = Guid.NewGuid(), NAME = "Акция" };
            var allowed = new DISCOUNT2_PROGRAM { ID_DISCOUNT2_PROGRAM_GLOBAL = Guid.NewGuid(), NAME = "Другая" };
            var wallet = new Program(LoyaltyType.Wallet, refused.ID_DISCOUNT2_PROGRAM_GLOBAL);
            Cheque().AddLp(wallet);

            CHEQUE cheque = Cheque(100m);
            cheque.DiscountProgramList.Add(allowed);
            cheque.CheckLoyaltyCompatibility(LoyaltyType.Wallet);

            cheque.DiscountProgramList.Add(refused);
            var clash = Assert.Throws<DiscountIncompatibilityException>(() => cheque.CheckLoyaltyCompatibility(LoyaltyType.Wallet));
            Assert.Same(refused, Assert.Single(clash.DiscountProgList));

            cheque.DiscountProgramList.Remove(refused);
            cheque.AddLp(wallet);
            clash = Assert.Throws<DiscountIncompatibilityException>(() => cheque.CheckLoyaltyCompatibility(LoyaltyType.Wallet));
            Assert.Empty(clash.DiscountProgList);
        }

        /// <summary>Answers each request of the LS Point client with one reply and records what came.</summary>
        private static async Task<List<KeyValuePair<string, JObject>>> Serve(HttpListener listener, params string[] replies)
        {
            var requests = new List<KeyValuePair<string, JObject>>();
            foreach (string reply in replies)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    requests.Add(new KeyValuePair<string, JObject>(context.Request.Url.AbsolutePath, JObject.Parse(reader.ReadToEnd())));
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            return requests;
        }

        [Fact]
        public void PartialReturnSendsTheKeptLinesAndAnUnprintedChequeIsCancelled()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)port.LocalEndpoint).Port);
            port.Stop();
            AppConfigurator.Apply(new Dictionary<string, string> { { "LSPointUrl", url + "ls" } });
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                Task<List<KeyValuePair<string, JObject>>> server = Serve(listener,
                    "{\"success\":true,\"transactionId\":\"T2\",\"cardNumber\":\"777\",\"paidBonus\":1500,\"paidCard\":0}",
                    "{\"success\":true}");

                CHEQUE baseCheque = Cheque(100m, 50m);
                CHEQUE kept = Cheque(50m);
                Assert.True(LSPointWorker.Instance.PartialReturnPromo(baseCheque, kept, new PCX_CHEQUE { TRANSACTION_ID = "T1", CLIENT_ID = "777" }));
                Assert.Equal(1500m, LSPointWorker.Instance.PaidBonus);
                Assert.Equal("777", LSPointWorker.Instance.CardNumber);
                LSPointWorker.Instance.Reset();

                List<KeyValuePair<string, JObject>> requests = server.Result;
                Assert.Equal("/ls/refund", requests[0].Key);
                Assert.Equal("T1", (string)requests[0].Value["transactionId"]);
                Assert.Equal(50m, (decimal)Assert.Single(requests[0].Value["items"])["sum"]);
                Assert.Equal("/ls/cancel", requests[1].Key);
                Assert.Equal("T2", (string)requests[1].Value["transactionId"]);
                Assert.Equal(0m, LSPointWorker.Instance.PaidBonus);
            }
        }
    }
}
