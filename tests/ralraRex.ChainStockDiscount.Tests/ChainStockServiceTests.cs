/*
 * Checks the chain-stock service's guards. Start-up refuses without a licence, and the controller
 * rejects a null argument. A self-hosted Web API server using the service's own credential
 * validator rejects a client, because the validator's business object has no database in which to
 * find the user.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Web.Http;
using System.Web.Http.SelfHost;
using ralraRex.ChainStock;
using ralraRex.ChainStock.Common;
using ralraRex.ChainStock.WebService;
using Xunit;

namespace ralraRex.ChainStockDiscount.Tests
{
    public class ChainStockServiceTests
    {
        /// <summary>
        /// OnStart is protected, so this subclass exposes it and lets the test start the service
        /// without a service host.
        /// </summary>
        private class StartableChainStockService : ChainStockService
        {
            public void Start() { OnStart(new string[0]); }
        }

        [Fact]
        public void ServiceRefusesToStartWithoutLicence()
        {
            // Any exception type is accepted; only the message must name the licensed feature.
            var ex = Assert.ThrowsAny<Exception>(() => new StartableChainStockService().Start());
            Assert.Contains("Остатки по сети", ex.Message);
        }

        [Fact]
        public void GetStockInfoWithoutArgumentsFails()
        {
            Assert.Throws<ArgumentNullException>(() => new ChainStockController().GetStockInfo(null));
        }

        [Fact]
        public void ClientIsRejectedWhenTheServiceCannotFindItsUser()
        {
            int port;
            // The system picks a free port, which is released again for the HTTP host.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var host = "http://localhost:" + port + "/";
            var config = new HttpSelfHostConfiguration(host);
            // The service's own validator over a business object with no database: the user lookup fails.
            var validatorType = typeof(ChainStockService).Assembly.GetType("ralraRex.ChainStock.WebService.AuthValidator");
            config.UserNamePasswordValidator = (System.IdentityModel.Selectors.UserNamePasswordValidator)
                Activator.CreateInstance(validatorType, new ChainStockBl(null));
            // The route template maps controller and action straight from the URL.
            config.Routes.MapHttpRoute("getStockInfo", "api/{controller}/{action}");
            using (var server = new HttpSelfHostServer(config))
            {
                // Wait blocks until the server is listening.
                server.OpenAsync().Wait();
                var api = new ChainStockWebApi(new ChainStockSettings { ServiceHost = host }, "hash");
                // The search has to pass the validator first. The rejection reaches the client as
                // an exception whose message says the user was refused.
                var ex = Assert.ThrowsAny<Exception>(() => api.FindChainStockItems("аспирин"));
                Assert.Contains("отклонил пользователя", ex.Message);
            }
        }
    }
}
