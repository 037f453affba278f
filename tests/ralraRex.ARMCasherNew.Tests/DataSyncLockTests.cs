using System;
using ralraRex.ARMCasher.BusinessLogic;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// After a database error the program locks the till (Program's ArmDbOperationException
    /// handler calls DataSyncBL.LockArm): no synchronisation may then move data, and none starts.
    /// </summary>
    public class DataSyncLockTests
    {
        [Fact]
        public void LockedTillRefusesEverySyncBeforeItStarts()
        {
            int started = 0;
            EventHandler onStarted = (sender, e) => started++;
            DataSyncBL.Instance.SyncStarted += onStarted;
            try
            {
                DataSyncBL.Instance.LockArm(new Exception("нет связи с БД кассы"));

                Assert.True(DataSyncBL.Instance.IsArmLocked);
                var refused = Assert.Throws<InvalidOperationException>(() => DataSyncBL.Instance.SyncCheques(null));
                Assert.Contains("нет связи с БД кассы", refused.Message);
                Assert.Throws<InvalidOperationException>(() => DataSyncBL.Instance.SyncChequeToArm(null));
                Assert.Throws<InvalidOperationException>(() => DataSyncBL.Instance.SyncStockDetail());
                Assert.Throws<InvalidOperationException>(() => DataSyncBL.Instance.SyncUserLogData());
                Assert.Equal(0, started);
            }
            finally
            {
                DataSyncBL.Instance.SyncStarted -= onStarted;
            }
        }
    }
}
