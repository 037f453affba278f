/*
 * Drives the sales screen through MainPresenter with keys sent to its command handler, and watches
 * what it opens or sends by indirect means. These are a connection-string provider called on every
 * data read, a WinForms timer that catches a modal dialog, reflection over private event fields,
 * and an HttpListener standing in for the domestic loyalty service. Each test builds its own
 * Presenter, which switches the till to disconnected mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasherNew.Forms.AP;
using ralraRex.ARMCasherNew.Presenter;
using ralraRex.ARMCommon.Config;
using ralraRex.CommonEx;
using ralraRex.Loyalty;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The sales screen's requests as MainPresenter joins them (the screen built offline, so that
    /// it reads nothing from the database), the domestic loyalty programme through its service
    /// (147, a listener here) and the start's own checks.
    /// </summary>
    public class SaleScreenRequestsTests : IDisposable
    {
        /// <summary>The screens here are built offline; the other tests expect the till online.</summary>
        public void Dispose()
        {
            // xUnit makes a new instance per test and disposes it afterwards, so every test that
            // built a Presenter ends with the till online again.
            MultiServerBL.BringOnline();
        }

        private class Presenter : MainPresenter
        {
            public Presenter() : base(NewScreen()) { }

            private static FrmSaleCheque NewScreen()
            {
                // Disconnected mode must be set before FrmSaleCheque is built; a static factory is
                // the only way to run code ahead of the base constructor call.
                MultiServerBL.SetDisconnectedMode();
                return new FrmSaleCheque();
            }

            public bool Press(Keys keys)
            {
                var msg = new Message();
                // Sends the key to the view's WorkCmdKey with an empty Message; true means the key
                // was handled.
                return View.WorkCmdKey(ref msg, keys);
            }

            public void DebitPrintCharge()
            {
                // The debit runs first and its result is handed to the charge, which is the
                // request order the rollback test expects.
                LoyaltyProgramsChargeProceed(LoyaltyProgramsDebetProceed(), false);
            }
        }

        /// <summary>
        /// The data layer's connection: each read shows what the screen has open at that moment
        /// (no database is reached: the connection string is empty).
        /// </summary>
        private class ConnectionProbe : IConnectionStringProvider
        {
            private readonly Action _onRead;

            public ConnectionProbe(Action onRead)
            {
                _onRead = onRead;
            }

            public string ConnectionString
            {
                get
                {
                    // The callback runs before the connection string is handed out, so it sees the
                    // screen's open forms at the moment of each data access.
                    _onRead();
                    return string.Empty;
                }
            }
        }

        [Fact]
        public void ShiftF6OpensTheDepositedChequeListForInternetShopOrders()
        {
            var presenter = new Presenter();
            bool? isEshop = null;
            // ConnectionStringProvider.Current is global, so the saved provider is put back in
            // finally for later tests.
            IConnectionStringProvider saved = ConnectionStringProvider.Current;
            // the list asks for its cheques as it loads: its presenter (the filter's handler) is read then
            ConnectionStringProvider.Current = new ConnectionProbe(() =>
            {
                FrmDepositChequeList list = Application.OpenForms.OfType<FrmDepositChequeList>().FirstOrDefault();
                // Acts on the first read made while the deposited-cheque list is open; once
                // isEshop is set, later reads are ignored.
                if (list == null || isEshop != null)
                    return;
                // FilterChanged is a private event field whose single subscriber's target is the
                // list's presenter; its non-public IsEshop getter is read with GetGetMethod(true).
                var filter = (Delegate)typeof(FrmDepositChequeList).GetField("FilterChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
                object listPresenter = filter.GetInvocationList().Single().Target;
                isEshop = (bool)listPresenter.GetType().GetProperty("IsEshop").GetGetMethod(true).Invoke(listPresenter, null);
            });
            try
            {
                // The list's load fails without a database; Record.Exception swallows that, since
                // only the flag seen on the way matters.
                Record.Exception(() => presenter.Press(Keys.Shift | Keys.F6));
            }
            finally
            {
                ConnectionStringProvider.Current = saved;
            }
            // A null flag means the list never read data while open, and Assert.True on a null
            // bool? fails.
            Assert.True(isEshop);
        }

        /// <summary>
        /// Adds a one-unit line, recalculates the cheque and refreshes the view, so key commands
        /// find a line on the screen.
        /// </summary>
        private static CHEQUE_ITEM AddLine(Presenter presenter)
        {
            var item = new CHEQUE_ITEM { GOODS_NAME = "Аспирин", QUANTITY = 1, LOT_PRICE_VAT = 10 };
            presenter.CurrentChequeInfo.Cheque.CHEQUE_ITEMS.Add(item);
            presenter.CurrentChequeInfo.Cheque.CalculateFields();
            presenter.View.OnRefreshView(new ralraRex.ARMCasherNew.View.RefreshMainViewEventArgs(presenter.CurrentChequeInfo, new List<KeyValuePair<ILoyaltyProgram, decimal>>(), null));
            return item;
        }

        [Fact]
        public void F11AsksTheCashReceivedForTheChequeOnTheScreen()
        {
            var presenter = new Presenter();
            AddLine(presenter);
            CHEQUE shown = null;
            bool seen = false;
            // F11 shows a modal form and Press blocks until it closes. The WinForms timer ticks
            // inside that modal loop, records the form's cheque once its handle exists and closes
            // it with Cancel.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    FrmCashSumAp form = Application.OpenForms.OfType<FrmCashSumAp>().FirstOrDefault();
                    // seen keeps this to a single pass; the handle check waits until the form is
                    // actually shown before closing it.
                    if (form == null || seen || !form.IsHandleCreated)
                        return;
                    seen = true;
                    shown = form.Cheque;
                    form.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                Assert.True(presenter.Press(Keys.F11));
            }
            // The cash form was given the very cheque on the screen, not a copy.
            Assert.Same(presenter.CurrentChequeInfo.Cheque, shown);
            // cancelled: no cash payment, the cheque stays on the screen
            Assert.Empty(presenter.CurrentChequeInfo.Cheque.CHEQUE_PAYMENTS);
        }

        [Fact]
        public void AltSpaceMarksTheLinesDescriptionToBePrintedAfterTheCheque()
        {
            var presenter = new Presenter();
            CHEQUE_ITEM item = AddLine(presenter);

            // Alt+Space toggles DESCRIPTION on the screen's line: the first press sets it, the
            // second clears it.
            Assert.True(presenter.Press(Keys.Alt | Keys.Space));
            Assert.True(item.DESCRIPTION);
            Assert.True(presenter.Press(Keys.Alt | Keys.Space));
            Assert.False(item.DESCRIPTION);
        }

        [Fact]
        public void CtrlLInTheClassicViewOpensTheLinesCategoricalGroupsWindow()
        {
            var presenter = new Presenter();
            AddLine(presenter);

            // without LOTO cards Ctrl+L is the line's categorical groups; the screen here shows no
            // related goods panel, so they open in their window, whose presenter reads the line's
            // groups from the till's database (none here)
            Exception error = Record.Exception(() => presenter.Press(Keys.Control | Keys.L));

            Assert.NotNull(error);
            // The stack trace proves the path: the categorical groups presenter's constructor was
            // reached and had started opening an SqlConnection.
            Assert.Contains("CategoricalGroupContextPresenter..ctor", error.StackTrace);
            Assert.Contains("SqlConnection", error.StackTrace);
        }

        [Fact]
        public void ThePrescriptionManagerOverTheScreenHearsEachLineBeingAdded()
        {
            var presenter = new Presenter();

            // ItemAddStart's private backing field on the shared BusinessLogicEvents instance
            // holds every subscriber. The prescription manager is matched by type name, and its
            // ParentWindow is compared by reference with this presenter's view.
            var handlers = (Delegate)typeof(BusinessLogicEvents).GetField("ItemAddStart", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(BusinessLogicEvents.Instance);
            Assert.Contains(handlers.GetInvocationList(), handler =>
                handler.Target != null && handler.Target.GetType().Name == "PrescriptionControlManager"
                && handler.Target.GetType().GetProperty("ParentWindow").GetValue(handler.Target) == presenter.View);
        }

        /// <summary>
        /// A loopback listener on the prefix where the domestic programme's requests are expected;
        /// each test stops it in finally so the next can listen again.
        /// </summary>
        private static HttpListener DomesticService()
        {
            var service = new HttpListener();
            service.Prefixes.Add("http://127.0.0.1:47147/");
            service.Start();
            return service;
        }

        /// <summary>Answers count requests in turn; returns "path body" of each.</summary>
        private static Task<List<string>> Serve(HttpListener service, params string[] answers)
        {
            // Runs on a pool thread because GetContext blocks; answers go out strictly in order,
            // one per request, so the n-th request gets the n-th answer.
            return Task.Run(() =>
            {
                var requests = new List<string>();
                foreach (string answer in answers)
                {
                    HttpListenerContext context = service.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream))
                        requests.Add(context.Request.Url.PathAndQuery + " " + reader.ReadToEnd());
                    using (var writer = new StreamWriter(context.Response.OutputStream))
                        writer.Write(answer);
                }
                return requests;
            });
        }

        [Fact]
        public void DomesticProgrammeWritesOffAndChargesThroughItsServiceAndRollsTheChequeBack()
        {
            Guid debit = Guid.NewGuid(), charge = Guid.NewGuid();
            var presenter = new Presenter();
            CHEQUE cheque = presenter.CurrentChequeInfo.Cheque;
            var programme = new LoyaltyDomesticProgram(null, "2000123", null);
            var card = (LoyaltyCard)programme.GetLoyaltyCard();
            // The card's DiscountSum of 5 must come back as DiscountSum 5.0 in the debit request
            // body.
            card.DiscountSum = 5m;
            cheque.AddLp(programme);

            HttpListener service = DomesticService();
            try
            {
                // Four answers: debit, charge, then two rollbacks; the TransactionId of each
                // earlier answer is what the rollback URLs carry.
                var served = Serve(service,
                    "{\"TransactionId\":\"" + debit + "\",\"Balance\":95,\"DebitPoints\":5}",
                    "{\"TransactionId\":\"" + charge + "\",\"Balance\":105,\"ChargedPoints\":10}",
                    "{\"TransactionId\":\"" + charge + "\",\"Balance\":95}",
                    "{\"TransactionId\":\"" + debit + "\",\"Balance\":100}");

                cheque.BeginTransactionLp();
                presenter.DebitPrintCharge();
                // BONUS_ADDED equals ChargedPoints from the charge answer.
                Assert.Equal(10m, card.BONUS_ADDED);
                cheque.RollbackLp();

                // Result waits until all four requests have been answered.
                List<string> requests = served.Result;
                Assert.StartsWith("/api/Ld/Debit {\"CardNumber\":\"2000123\",\"Cheque\":{\"ChequeId\":\"" + cheque.ID_CHEQUE_GLOBAL + "\"", requests[0]);
                Assert.Contains("\"DiscountSum\":5.0", requests[0]);
                Assert.StartsWith("/api/Ld/Charge {\"CardNumber\":\"2000123\"", requests[1]);
                // the transaction's operations are undone, the last first
                Assert.Equal("/api/Ld/Rollback?transactionId=" + charge + " ", requests[2]);
                Assert.Equal("/api/Ld/Rollback?transactionId=" + debit + " ", requests[3]);
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void DomesticRefundOfAnOperationAlreadyCancelledGivesNoSlip()
        {
            var programme = new LoyaltyDomesticProgram(null, "2000123", null);
            var sale = new CHEQUE();
            var refund = new CHEQUE();
            HttpListener service = DomesticService();
            try
            {
                // The first answer is a cancelled operation, the second a refund of 10 points
                // leaving a balance of 90.
                var served = Serve(service,
                    "{\"OperationType\":3,\"TransactionId\":\"" + Guid.Empty + "\",\"Balance\":0,\"RefundPoints\":0,\"IsCanceled\":true}",
                    "{\"OperationType\":3,\"TransactionId\":\"" + Guid.NewGuid() + "\",\"Balance\":90,\"RefundPoints\":10,\"IsCanceled\":false}");

                // The cancelled answer yields no slip, so RefundDebit returns null.
                Assert.Null(programme.RefundDebit(sale, refund, new List<CHEQUE>()));
                var slip = (LpTransResult)programme.RefundCharge(sale, refund, new List<CHEQUE>());

                // The slip's one line is built from RefundPoints 10 and Balance 90 in the second
                // answer.
                Assert.Equal(new[] { "Отмена начисленных баллов: 10, баланс 90" }, slip.Lines);
                List<string> requests = served.Result;
                Assert.Contains("\"OperationType\":1", requests[0]);
                // The refund request names the sale as the base cheque and the refund as the
                // cheque.
                Assert.Contains("\"BaseChequeId\":\"" + sale.ID_CHEQUE_GLOBAL + "\",\"ChequeId\":\"" + refund.ID_CHEQUE_GLOBAL + "\"", requests[0]);
                Assert.StartsWith("/api/Ld/Refund ", requests[1]);
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void GardeliaFlagIsTheLicencesAloneNotASetting()
        {
            // App.config sets IsGardeliaLic: without the licence check it stays false
            Assert.False(AppConfigManager.IsGardeliaLic);
        }

        [Fact]
        public void WithoutConnectionStringsTheUpdateFlagCheckFailsAsTheDatabaseErrorTheStartCatches()
        {
            // Program.Main catches DbException around this check and goes on to the settings form
            Assert.ThrowsAny<System.Data.Common.DbException>(
                () => ralraRex.CommonEx.UpdatePlan.GlobalFlag_BL.Instatnce.CheckLocked(ralraRex.CommonEx.UpdatePlan.GlobalFlagType.Update));
        }

        [Fact]
        public void LocalDatabaseDownLeavesTheTillSettingsEmptySoTheSettingsFormCanOpen()
        {
            AppConfigurator.Apply(new Dictionary<string, string> { { "kkmEnable", "1" } });
            // Apply reads the dictionary: the string 1 turns kkmEnable on, giving a known true
            // state to lose.
            Assert.True(AppConfigurator.KKMSettings.kkmEnable);

            // A loopback address with a 2-second timeout makes the connection fail fast; the
            // applied values are then not kept.
            AppConfigurator.InitFromDb("Data Source=127.0.0.1,1;Initial Catalog=ARM;Connect Timeout=2", 1);

            Assert.False(AppConfigurator.KKMSettings.kkmEnable);
        }
    }
}
