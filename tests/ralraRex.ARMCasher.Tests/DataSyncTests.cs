using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessLogic;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    public class DataSyncTests
    {
        // The shift close waits until every started cheque upload has ended (CashSessionManager
        // counts SyncStarted/SyncEnded), so an upload that fails must still report its end.
        [Fact]
        public void SyncCheques_WithoutDatabase_FailsButReportsItsEnd()
        {
            var events = new List<string>();
            EventHandler started = (s, e) => events.Add("started");
            EventHandler ended = (s, e) => events.Add("ended");
            DataSyncBL.Instance.SyncStarted += started;
            DataSyncBL.Instance.SyncEnded += ended;
            try
            {
                Assert.ThrowsAny<Exception>(() => DataSyncBL.Instance.SyncCheques(new List<Guid> { Guid.NewGuid() }));
            }
            finally
            {
                DataSyncBL.Instance.SyncStarted -= started;
                DataSyncBL.Instance.SyncEnded -= ended;
            }
            Assert.Equal(new[] { "started", "ended" }, events);
        }
    }
}
