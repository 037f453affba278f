using System;
using ralraRex.ARMCasherNew;
using ralraRex.KKMWrapper;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    [Collection("KkmWrapper")]
    public class KkmDateCheckTests : IDisposable
    {
        public void Dispose()
        {
            KkmWrapper.Dispose();
        }

        [Fact]
        public void KKMDateIsValid_OnlyWhenRegisterClockIsCloseToComputerClock()
        {
            KkmWrapper.InitComComponent(typeof(KkmDateCheckTests).Assembly.GetName().Name, "RecordingDriver", "30", 115200, 3,
                "", "", 5555, "127.0.0.1", true, false, 10, 5, "COM3");

            KkmWrapper.Driver.KkmDate = DateTime.Now.AddHours(-1);
            Assert.False(FrmSetKKMDate.KKMDateIsValid);

            KkmWrapper.Driver.KkmDate = DateTime.Now.AddMinutes(-1);
            Assert.True(FrmSetKKMDate.KKMDateIsValid);
        }
    }
}
