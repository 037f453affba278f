using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ralraRex.ARMCasher.DiscountMobile;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// Ctrl+D on the sales screen: the till's token of the mobile loyalty service is offered for
    /// deletion only while the service calls it active; once deleted the till has none.
    /// </summary>
    public class DiscountMobileTokenTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ActiveTokenIsDeleted()
        {
            int port = FreePort();
            var service = new HttpListener();
            service.Prefixes.Add("http://127.0.0.1:" + port + "/");
            service.Start();
            try
            {
                var served = Task.Run(() =>
                {
                    string methods = string.Empty;
                    for (int i = 0; i < 2; i++)
                    {
                        HttpListenerContext context = service.GetContext();
                        Assert.Equal("/pos/token", context.Request.Url.AbsolutePath);
                        Assert.Equal("Token T-1", context.Request.Headers["Authorization"]);
                        methods += context.Request.HttpMethod + " ";
                        using (var writer = new StreamWriter(context.Response.OutputStream))
                            writer.Write(context.Request.HttpMethod == "GET" ? "{\"status\":\"active\"}" : "{}");
                    }
                    return methods;
                });

                var worker = new DiscountMobileWorker("http://127.0.0.1:" + port + "/", "T-1");
                Assert.True(worker.IsDiscountMobilePosTokenStatusActive);
                Assert.True(worker.DiscountMobileDeleteToken());
                Assert.Equal("GET DELETE ", served.Result);
                Assert.False(worker.IsDiscountMobilePosTokenStatusActive);
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void UnreachableServiceMeansInactive()
        {
            var worker = new DiscountMobileWorker("http://127.0.0.1:" + FreePort(), "T-1");
            Assert.False(worker.IsDiscountMobilePosTokenStatusActive);
            Assert.False(worker.DiscountMobileDeleteToken());
        }
    }
}
