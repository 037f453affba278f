using System;
using System.Data;
using System.Net;
using ralraRex.AtolRegistratorDriver;
using ralraRex.Registrator.Client;
using Xunit;

namespace ralraRex.PartsH.Tests
{
    public class RegistratorOfDisposalTests
    {
        // The cash register loads the driver that RegistratorSettings.Driver names; the ATOL driver
        // must be the one found and must switch the connection to TLS when it starts.
        [Fact]
        public void InitDriver_ByAssemblyName_LoadsAtolDriverAndSetsTls()
        {
            SecurityProtocolType saved = ServicePointManager.SecurityProtocol;
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var driver = RegistratorWrapper.RegistratorWrapper.InitDriver(
                    "ralraRex.AtolRegistratorDriver", "localhost", "1", "user", "pass", "token", "7");

                Assert.IsType<AtolRegistratorDriver.AtolRegistratorDriver>(driver);
                Assert.Equal(SecurityProtocolType.Tls, ServicePointManager.SecurityProtocol);
            }
            finally
            {
                ServicePointManager.SecurityProtocol = saved;
            }
        }
    }
}
