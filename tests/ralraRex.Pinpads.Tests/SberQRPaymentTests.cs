/*
 * Runs the QR pinpad against a fake payment service on the loopback interface and checks the card
 * transaction that comes back. A background task answers exactly two HTTP requests in order and
 * records each request path. The first answer is a created order with QR data, and the second is a
 * paid order holding one PAY operation. The constructor puts an empty system message dictionary
 * into the shared MemoryCache, and Dispose removes it, so the entry exists only while a test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Caching;
using System.Text;
using System.Threading.Tasks;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMPinpad;
using ralraRex.ARMPinpad.SberbankQR;
using ralraRex.BusinessObjects;
using Xunit;

namespace ralraRex.Pinpads.Tests
{
    /// <summary>
    /// Payment by QR code: the pinpad creates the order at the payment service (its address from the
    /// till's settings, here this machine), shows the QR code, polls the order's state and, once
    /// paid, hands back the PAY operation as the card transaction.
    /// </summary>
    public class SberQRPaymentTests : IDisposable
    {
        public SberQRPaymentTests()
        {
            MemoryCache.Default.Set("SysMessageCache", new Dictionary<string, string>(), ObjectCache.InfiniteAbsoluteExpiration);
        }

        public void Dispose()
        {
            MemoryCache.Default.Remove("SysMessageCache");
        }

        [Fact]
        public void PaidOrderGivesPayOperation()
        {
            // Binding to port 0 lets the system pick a free port. The listener is released at once
            // so that the HttpListener can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var paths = new List<string>();
            // The task serves one request per answer, in order, and then ends. The pinpad must
            // therefore make exactly these two calls for the test to pass.
            Task service = Task.Run(() =>
            {
                string[] answers =
                {
                    "{\"OrderId\":\"ord-1\",\"OrderState\":\"CREATED\",\"QR\":\"qr-data\"}",
                    "{\"OrderId\":\"ord-1\",\"OrderState\":\"PAID\",\"OrderOperationParams\":[{\"OperationId\":\"op-7\",\"OperationTypeString\":\"PAY\",\"OperationSum\":15000,\"AuthCode\":\"A1\",\"RRN\":\"R1\"}]}",
                };
                foreach (string answer in answers)
                {
                    HttpListenerContext ctx = http.GetContext();
                    paths.Add(ctx.Request.Url.AbsolutePath);
                    byte[] body = Encoding.UTF8.GetBytes(answer);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            });
            // Uri points at the fake service. The short timeout and check interval keep the
            // polling within a few seconds.
            var settings = new TerminalSberQRSettings
            {
                Enabled = true, Uri = "http://127.0.0.1:" + port + "/", MemberId = "m", QRId = "q",
                CommonTimeoutSeconds = 2, CheckIntervalSeconds = 1,
            };
            IPinpad pinpad = new PinpadSberbankQR(settings, 1);
            var cheque = new CHEQUE { ID_CHEQUE_GLOBAL = Guid.NewGuid() };

            ICardAuthorizeTransaction trx;
            try
            {
                // Charge returns once it has seen the paid answer. The sum of 150 passed here is
                // not what the transaction reports; trx.Sum is taken from the operation's
                // OperationSum of 15000.
                trx = pinpad.Charge(150m, cheque);
                service.Wait(5000);
            }
            finally
            {
                // Stopping the listener in finally frees the port even when Charge throws.
                http.Stop();
            }

            // One create call and one status check: the first poll already sees PAID, so no
            // further polling happens.
            Assert.Equal(new[] { "/v1/SberQR/CreateOrder", "/v1/SberQR/CheckOrderStatus" }, paths);
            Assert.Equal(PinpadType.SberQR, trx.AcquiringType);
            Assert.Equal(15000u, trx.Sum);
            Assert.Equal("A1", trx.AuthorizationCode);
            Assert.Equal("R1", trx.RRN);
            Assert.Equal("op-7", trx.ReferenceNumber);
            // The fields come from the paid answer: ReferenceNumber is the operation id, and PAN
            // holds the order id.
            Assert.Equal("ord-1", trx.PAN);
        }
    }
}
