using System;
using System.Net;
using ralraRex.ARMPrisma;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    public class PrismaSessionTests
    {
        [Fact]
        public void Session_WithoutNativeLibrary_RefusesBeforeLoadingIt()
        {
            // The program attaches the video-monitoring session at login; with no PSUKristal.dll
            // beside it (nor in Lib\Components) the session must stop with its own message.
            var ex = Assert.Throws<Exception>(() => new PrismaSession(IPAddress.Loopback, 7000));
            Assert.Equal("Не удалось найти PSUKristall.dll", ex.Message);
        }
    }
}
