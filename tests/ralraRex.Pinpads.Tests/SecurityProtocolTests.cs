using System.Net;
using ralraRex.ARMPinpad;
using Xunit;

namespace ralraRex.Pinpads.Tests
{
    /// <summary>
    /// A pinpad that talks to a site over https turns TLS 1.1 and 1.2 on before its first request.
    /// </summary>
    public class SecurityProtocolTests
    {
        [Fact]
        public void TheFirstSwitchTurnsTls12OnAndRestoreGivesBackTheOldSetting()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;

            SecurityProtocolSwitcher.SwitchOnProtocols();
            Assert.True((ServicePointManager.SecurityProtocol & SecurityProtocolType.Tls12) != 0);

            SecurityProtocolSwitcher.RestoreToDefaultProtocol();
            Assert.Equal(SecurityProtocolType.Tls, ServicePointManager.SecurityProtocol);
        }
    }
}
