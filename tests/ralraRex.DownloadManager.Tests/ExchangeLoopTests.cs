/*
 * Drives BaseDownloadManagerService's exchange loop with a scripted host and checks
 * DocumentGoodsValidator's warning text. Host records every connect, run and disconnect, and it
 * reports Stopping once two disconnects have happened, which bounds the loop to two rounds.
 * FailingOnceService throws on its first run to show that an exception in StartService does not
 * end the loop.
 */
using System;
using System.Collections.Generic;
using ralraRex.DownloadManager.Common;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.DownloadManager.Common.Validation;
using Xunit;

namespace ralraRex.DownloadManager.Tests
{
    public class ExchangeLoopTests
    {
        private class Host : IDownloadManagerServiceHost
        {
            public readonly List<string> Calls = new List<string>();
            public int Disconnects;
            public string UpdateHost { get { return "localhost"; } }
            public int UpdatePort { get { return 666; } }
            public bool Connected { get; set; }
            /// <summary>
            /// Stopping turns true only after the second disconnect, so Start returns after exactly
            /// two rounds instead of looping forever.
            /// </summary>
            public bool Stopping { get { return Disconnects >= 2; } }
            public bool WaitConnect(int timeout) { Calls.Add("connect"); Connected = true; return true; }
            public bool WaitDisconnect(int timeout) { Calls.Add("disconnect"); Disconnects++; Connected = false; return true; }
        }

        private class FailingOnceService : BaseDownloadManagerService
        {
            private readonly Host _host;
            public int Runs;
            public FailingOnceService(Host host) : base(host) { _host = host; }

            protected override void StartService()
            {
                _host.Calls.Add("run");
                // CancelRun must be false whenever a run begins, including the run that follows
                // the failed one.
                Assert.False(CancelRun);
                if (++Runs == 1) throw new InvalidOperationException("first run fails");
            }
        }

        [Fact]
        public void ExchangeRestartsAfterEachDisconnectUntilTheServiceStops()
        {
            var host = new Host();
            var service = new FailingOnceService(host);

            service.Start();

            // Even though the first run throws, the loop still disconnects, reconnects and runs
            // again. After the second disconnect Stopping is true, so Start returns with CancelRun
            // set.
            Assert.Equal(new[] { "connect", "run", "disconnect", "connect", "run", "disconnect" }, host.Calls);
            Assert.True(service.CancelRun);
        }

        [Fact]
        public void DocumentWithInvalidGoodsIsAWarningListingThem()
        {
            var invalid = new List<InvalidGoodsProjection> { new InvalidGoodsProjection("101", "Аспирин", "u1"), new InvalidGoodsProjection("102", "Анальгин", "u2") };
            var validator = new DocumentGoodsValidator();

            // Only invalid goods whose third value appears in the document's list are reported. u2
            // matches, u1 does not, and u3 has no invalid entry, so the note holds one line of
            // code, name and id in parentheses.
            ResultProcessing warn = validator.ValidateGoodsItems(invalid, new List<string> { "u2", "u3" }, "doc");
            Assert.Equal("WARN", warn.Code);
            Assert.Equal("doc", warn.Id);
            Assert.Contains("* 102 Анальгин (u2)", warn.Note);
            Assert.DoesNotContain("u1", warn.Note);

            // With no overlap, the result is OK and carries no note.
            ResultProcessing ok = validator.ValidateGoodsItems(invalid, new List<string> { "u3" }, "doc");
            Assert.Equal("OK", ok.Code);
            Assert.Null(ok.Note);
        }
    }
}
